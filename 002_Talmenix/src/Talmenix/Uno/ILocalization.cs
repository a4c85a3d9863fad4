/*
 * Reports a language string and whether a given language string is supported.
 */
namespace Talmenix.Uno
{
    public interface ILocalization
    {
        string GetLanguageString();
        bool IsLanguageSupported(string lang);
        
    }
}
