/*
 * Holds the string keys for ad kinds; these are public non-readonly static fields, so code can
 * reassign them at runtime.
 */
namespace Talmenix.Product
{
    public class AdKind
    {
        public static string AD = "ad";
        public static string INDEPENDENTAD = "independentad";
        public static string SELFAD = "selfad";
        public static string THIRDAD = "thirdad";
        public static string DEFAULTAD = "default";
    }
}
