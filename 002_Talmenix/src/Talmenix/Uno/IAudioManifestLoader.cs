/*
 * Single-method contract: Load returns the raw bytes for a given path.
 */
namespace Talmenix.Uno
{
    public interface IAudioManifestLoader
    {
        byte[] Load(string path);
    }
}
