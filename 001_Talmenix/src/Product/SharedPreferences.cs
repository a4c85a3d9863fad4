/*
 * Reads feature flags stored as strings in NativeEntry. A boolean getter returns true unless the
 * value is exactly "0", so a missing or null value counts as on. Some flags are forced off, or to
 * "0", when BasicEntry reports the Chinese international build.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Talmenix.Uno;

namespace Talmenix.Product
{
	public class SharedPreferences {

		public static bool GetBannerState(){
			// null, "1" and "2" all give true; only "0" gives false.
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("banner") != "0";
		}
		public static bool GetStartupState(){
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("startup_state") != "0";
		}
		public static bool GetShutdownState(){
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("shutdown_state") != "0";
		}
		public static bool GetInfixState(){
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("infix_state") != "0";
		}
		public static bool GetGameReState(){
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("game_re_state") != "0";
		}
		public static bool GetPushState(){
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("push_state") != "0";
		}
		public static bool GetBoxState(){
			// The build check runs first, so the stored value is never read in that case.
			if(BasicEntry.Ins.IsChineseInternational())
			{
				return false;
			}
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("box_state") != "0";
		}
		public static bool GetIntroductionState(){
			if(BasicEntry.Ins.IsChineseInternational())
			{
				return false;
			}
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("introduction_state") != "0";
		}
		public static bool GetNaturalState(){
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("natural_state") != "0";
		}
		public static string GetWelcomReState(){
			// Checks run in order. The Chinese international build gives "0". Otherwise, iOS with
			// a language other than "zh" gives "2". Otherwise the stored string is returned.
			if(BasicEntry.Ins.IsChineseInternational())
			{
				return "0";
			}

			string ret = LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("welcome_re_state");
			if(BasicEntry.Ins.IsIOSPlatform() && BasicEntry.Ins.GetLanguage() != "zh"){
				return "2";
			}
			return ret;
		}
		public static string GetYoutubeState(){
			// The raw stored string is returned unchanged, so it may be null.
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("youtube_state");
		}
		public static string GetMVState(){
			if(BasicEntry.Ins.IsChineseInternational())
			{
				return "0";
			}
			return LazyEasyAccess<NativeEntry>.Ins.GetStringForKey("mv_state");
		}
	}
}
