/*
 * Int-backed build targets with explicit values: StandaloneWindows 0, Android 1, IOS 2.
 */
namespace Talmenix.Uno.AssetBundleManager
{
    public enum emBuildType:int
    {

        StandaloneWindows = 0,
        Android = 1,
        IOS = 2

    }
}
