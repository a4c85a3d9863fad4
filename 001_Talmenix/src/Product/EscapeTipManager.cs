/*
 * Looks up the back-button tip text by language. The plist is loaded from Resources
 * "config/back_tip" once, in the static constructor, before first use.
 */
using UnityEngine;
using Talmenix.Uno;

namespace Talmenix.Product
{
    public class EscapeTipManager
    {
        private static PList plist;

        static EscapeTipManager()
        {
            plist = new PList();
            plist.Load(Resources.Load<TextAsset>("config/back_tip").bytes);
        }

        /// <summary>
        /// Scans the entries linearly for a key equal to the current language. It returns an empty
        /// string when none match, and null when the matching value is not a string.
        /// </summary>
        public static string GetTip()
        {
            var language = LazyEasyAccess<BasicEntry>.Ins.GetLanguage();
            foreach (var item in plist)
            {
                if (language == item.Key)
                {
                    return item.Value as string;
                }
            }
            return string.Empty;
        }
    }
}
