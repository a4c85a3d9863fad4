/*
 * Answers questions about the app's setting: its language, as a two-letter code taken from Unity's
 * system language, and its channel facts from uno.cfg's [app] section. IsChannelInternational
 * builds on Channel, so a missing channel is an empty string and never matches a list.
 * UmengStringHelper and AudioMaster's language key both read GetLanguage.
 */
using UnityEngine;
using Talmenix.Uno.Internal;

namespace Talmenix.Uno
{
	/// <summary>
	/// The app's language, and its channel from uno.cfg's [app] section.
	/// </summary>
	public static class BasicEntryInternalExt
	{
		/// <summary>
		/// Lower-case two-letter code of the system language ("zh" for every Chinese, "en" when
		/// unknown).
		/// </summary>
		public static string GetLanguage(this BasicEntry entry)
		{
			// Unity reports Chinese as three values and all of them give "zh", so a check against
			// "zh", such as GetLanguageGroup's, treats simplified and traditional alike.
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Chinese:
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.ChineseTraditional: return "zh";
				case SystemLanguage.Afrikaans: return "af";
				case SystemLanguage.Arabic: return "ar";
				case SystemLanguage.Basque: return "eu";
				case SystemLanguage.Belarusian: return "be";
				case SystemLanguage.Bulgarian: return "bg";
				case SystemLanguage.Catalan: return "ca";
				case SystemLanguage.Czech: return "cs";
				case SystemLanguage.Danish: return "da";
				case SystemLanguage.Dutch: return "nl";
				case SystemLanguage.Estonian: return "et";
				case SystemLanguage.Faroese: return "fo";
				case SystemLanguage.Finnish: return "fi";
				case SystemLanguage.French: return "fr";
				case SystemLanguage.German: return "de";
				case SystemLanguage.Greek: return "el";
				case SystemLanguage.Hebrew: return "he";
				case SystemLanguage.Hungarian: return "hu";
				case SystemLanguage.Icelandic: return "is";
				case SystemLanguage.Indonesian: return "id";
				case SystemLanguage.Italian: return "it";
				case SystemLanguage.Japanese: return "ja";
				case SystemLanguage.Korean: return "ko";
				case SystemLanguage.Latvian: return "lv";
				case SystemLanguage.Lithuanian: return "lt";
				case SystemLanguage.Norwegian: return "no";
				case SystemLanguage.Polish: return "pl";
				case SystemLanguage.Portuguese: return "pt";
				case SystemLanguage.Romanian: return "ro";
				case SystemLanguage.Russian: return "ru";
				case SystemLanguage.SerboCroatian: return "sh";
				case SystemLanguage.Slovak: return "sk";
				case SystemLanguage.Slovenian: return "sl";
				case SystemLanguage.Spanish: return "es";
				case SystemLanguage.Swedish: return "sv";
				case SystemLanguage.Thai: return "th";
				case SystemLanguage.Turkish: return "tr";
				case SystemLanguage.Ukrainian: return "uk";
				case SystemLanguage.Vietnamese: return "vi";
				// English shares the default branch, so SystemLanguage.Unknown and any language
				// not listed above also give "en".
				case SystemLanguage.English:
				default: return "en";
			}
		}

		/// <summary>
		/// uno.cfg [app] channel; empty when missing.
		/// </summary>
		public static string Channel(this BasicEntry entry)
		{
			// The ?? keeps the result non-null, so callers and IsListed's empty check see ""
			// rather than null.
			return UnoCfg.App.GetString("channel") ?? string.Empty;
		}

		/// <summary>
		/// The channel is listed in [app] international_channels.
		/// </summary>
		public static bool IsChannelInternational(this BasicEntry entry)
		{
			// With no channel set, IsListed returns false before splitting the list; with a list
			// "a, b" and channel "b" it returns true, because each name is trimmed before the
			// comparison.
			return BabyChannelHelper.IsListed("international_channels", entry.Channel());
		}

		/// <summary>
		/// uno.cfg [app] chinese_international; false when missing.
		/// </summary>
		public static bool IsChineseInternational(this BasicEntry entry)
		{
			return UnoCfg.App.GetBool("chinese_international");
		}
	}
}
