/*
 * Static wrappers over native iOS functions that are linked into the app binary, covering
 * analytics start-up, ad views and ad state, video playback, verification and parent screens,
 * keychain storage, toasts and event logging. Each public method forwards to a private extern with
 * a similar name. Many of them return early, or return a default, in the Unity editor, where no
 * native plugin is present. The methods without that guard call straight into native code. Several
 * read the current language from BasicEntry.Ins and pass it along, and callback arguments are
 * passed to the native side as plain name strings.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using DG.Tweening;
using UnityEngine.UI;
using Talmenix.Uno;

namespace Talmenix.Product
{
	public class BabyIOS : MonoBehaviour
	{

		/// <summary>
		/// "__Internal" binds to symbols linked statically into the player, which is how native
		/// plugins are reached on iOS.
		/// </summary>
		[DllImport("__Internal")]
		private static extern void _registerMemoryWarnningNotification(string objectName, string callback);

		public static void RegisterReceiveMemoryWarnningNotification()
		{
			if (Application.isEditor) {
				return;
			}
			// The receiving object and method are passed as name strings rather than delegates.
			_registerMemoryWarnningNotification("NativePluginEventHandler", "onReceiveMemoryWarrning");
		}


		[DllImport("__Internal")]
		private static extern void _startWithTalkingData();

		public static void StartWithTalkingData()
		{
			if (Application.isEditor) {
				return;
			}
			_startWithTalkingData();
		}

		[DllImport("__Internal")]
		private static extern void _startWithUmeng();

		public static void StartWithUmeng()
		{
			if (Application.isEditor) {
				return;
			}
			_startWithUmeng();
		}

		[DllImport("__Internal")]
		private static extern string _getBBAdStateForKey(string key);
		/// <summary>
		/// Normalizes the native answer to "0" or "1", except for one key. Null or empty gives "1"
		/// and logs an error. For "welcome_re_state", any value other than "0" passes through, so
		/// "2" stays "2". For any other key, "0" stays "0" and every other value becomes "1", so
		/// "banner" returning "2" gives "1". There is no editor guard.
		/// </summary>
		public static string GetBBAdStateForKey(string key)
		{
			string ret = _getBBAdStateForKey(key);

			if(string.IsNullOrEmpty(ret))
			{
				Debug.LogError("_getBBAdStateForKey返回的是空 " + key);
				return "1";
			}
			if (ret != "0" && key == "welcome_re_state") {
				return ret;
			}
			if(ret == "0")
			{
				return "0";
			}
			return "1";
		}

		[DllImport("__Internal")]
		private static extern string _getADData(int type, string lan);
		/// <summary>
		/// Returns null in the editor. The enum is sent as its int value along with the language
		/// code.
		/// </summary>
		public static string GetAdvertisementData(ADType type)
		{
			if (Application.isEditor) {
				return null;
			}
			return _getADData((int)type, BasicEntry.Ins.GetLanguage());
		}

		[DllImport("__Internal")]
		private static extern void _playStartVideo(string lan, string path, string backObj, string backMethod);
		public static void PlayBoxVideo(string videoName, string backObj, string backMethod)
		{
			var languageType = BasicEntry.Ins.GetLanguage();
			// The video name is appended to a fixed folder, so "intro.mp4" becomes
			// "res/mov/intro.mp4".
			_playStartVideo(languageType, "res/mov/" + videoName, backObj, backMethod);
		}

        [DllImport("__Internal")]
		private static extern void _writeShowTime(string key, string updateTime);
		public static void WriteShowTime(string key, string updateTime)
		{
			_writeShowTime(key, updateTime);
		}

        [DllImport("__Internal")]
		private static extern void _showAppStore(string identifier, string callbackObj);
		public static void ShowAppStore(string identifier, string callbackObj)
		{
			_showAppStore(identifier, callbackObj);
		}

        [DllImport("__Internal")]
		private static extern bool APCheckIfAppInstalled(string urlSchemes);
		public static bool IsAppInstalled(string packageName)
		{
			if (Application.isEditor) {
				return false;
			}
			return APCheckIfAppInstalled(packageName + "://");
		}

		[DllImport("__Internal")]
		private static extern void _addAdWebView(int kind);
		public static void AddAdWebView(int kind)
		{
			_addAdWebView(kind);
		}

        [DllImport("__Internal")]
		private static extern void _addAdVideoView();
		public static void AddAdVideoView()
		{
			_addAdVideoView();
		}

        [DllImport("__Internal")]
		private static extern void _setDataWithKeyAndValue(string key, string value);
		public static void SetDataWithKeyAndValue(string key, string value)
		{
			if (Application.isEditor) {
				return;
			}
			_setDataWithKeyAndValue(key, value);
		}

        [DllImport("__Internal")]
		private static extern void _showVerify(int kind, string callback);
		public static void ShowVerify(VerifyType type, string callback = "VERIFY_CALLBACK")
		{
			// KidVerify is routed to its own native function with the fixed name
			// "KidVerifyCallback", and the callback argument is ignored. Every other type is sent
			// as its int value.
			if (type == VerifyType.KidVerify) {
				ShowKidVerify("KidVerifyCallback");
				return;
			}
			_showVerify((int)type, callback);
		}

        [DllImport("__Internal")]
		private static extern void _showKidVerify(string callback);
		public static void ShowKidVerify(string callback = "KidVerifyCallback")
		{
			_showKidVerify(callback);
		}

        // 家长中心
        [DllImport("__Internal")]
        private static extern void _showParentCenter(string callBack);
        public static void ShowParentCenter(string call = "PARENT_CENTER_CALLBACK")
        {
            _showParentCenter(call);
        }

        // 休息一下
        [DllImport("__Internal")]
        private static extern void _showRest(string callback);
        public static void ShowRest(string callback = "REST_CALLBACK")
        {
            _showRest(callback);
        }

		[DllImport("__Internal")]
		private static extern void _setKeychainValue(string key, string value);
		public static void SetKeychainValue(string key, string value)
		{
			_setKeychainValue(key, value);
		}

		[DllImport("__Internal")]
		private static extern void _deleteKeychain(string key);
		public static void DeleteKeychain(string key)
		{
			_deleteKeychain(key);
		}

		[DllImport("__Internal")]
		private static extern string _getKeychainValue(string key);
		public static string GetKeychainValue(string key)
		{
			return _getKeychainValue(key);
		}

		[DllImport("__Internal")]
		private static extern void _addAd(ADPosition layout, string language);
		public static void ShowAdView(ADPosition layout)
		{
			// The layout enum is marshalled by its underlying integer value, together with the
			// current language.
			string language = BasicEntry.Ins.GetLanguage();
			_addAd(layout, language);
		}

		[DllImport("__Internal")]
		private static extern void _hideAd();
		public static void HideAdView()
		{
			_hideAd();
		}

        [DllImport("__Internal")]
        private static extern void _jumpYouTubeChannel();
        public static void JumpYouTubeChannel()
        {
            _jumpYouTubeChannel();
        }

        [DllImport("__Internal")]
		private static extern void _addTalmenixWebView();
		public static void AddTalmenixWebView()
		{
			_addTalmenixWebView();
		}

		[DllImport("__Internal")]
		private static extern void _playVideoList(string url,string backPath);
		//播放列表
		public static void PlayVideoList(string url)
		{
			// Audio is muted here before the native player starts, and this method does not
			// restore it.
			BBAudio.SetMuteAll(true, false);
			// Data/Raw is where StreamingAssets end up in an iOS build, so the back image comes
			// from res/back.png there.
			_playVideoList(url,"Data/Raw/res/back.png");
		}
		[DllImport("__Internal")]
		private static extern void _playYouTuBeList(string url, string backPath);

		[DllImport("__Internal")]
		private static extern string _getSelfAppleId();
		public static string GetSelfAppleId()
		{
			return _getSelfAppleId();
		}

		[DllImport("__Internal")]
		private static extern void _showArabiaSupport();

        [DllImport("__Internal")]
		private static extern void _setStatusBarHidden();
		public static void SetStatusBarHidden()
		{
			_setStatusBarHidden();
		}
        [DllImport("__Internal")]
		private static extern void _showToast(string message);
		public static void ShowToast(string message)
		{
			if (Application.isEditor) {
				return;
			}
			_showToast(message);
		}

		[DllImport("__Internal")]
		private static extern void _isAllowToRest(bool boolValue);
		public static void ChangeEnterRest(string state)
		{
			if (Application.isEditor) {
				return;
			}
			// "1" maps to true and "0" maps to false. Any other value, including null, matches no
			// case and keeps the default false.
			bool boolValue = false;
			switch (state)
			{
			case "1":
				boolValue = true;
				break;
			case "0":
				boolValue = false;
				break;
			}
			_isAllowToRest(boolValue);
		}

        #region 类目使用使用量
        [DllImport("__Internal")]
        private static extern void _eventid(string eventId, bool isAiolos);
        /// <summary>
        /// The three Eventid overloads differ only in how many labels they take, and each one calls
        /// a different native function.
        /// </summary>
        public static void Eventid(string eventId, bool isAiolos)
        {
			if (Application.isEditor) {
				return;
			}
			_eventid(eventId, isAiolos);
        }

        [DllImport("__Internal")]
        private static extern void _eventLabel(string eventId, string label, bool isAiolos);
        public static void Eventid(string eventId, string label, bool isAiolos)
        {
			if (Application.isEditor) {
				return;
			}
			// An empty or null label is replaced with "-1", so the native side always receives a
			// non-empty label.
			if (string.IsNullOrEmpty(label)) {
				label = "-1";
			}

            _eventLabel(eventId, label, isAiolos);
        }

        [DllImport("__Internal")]
        private static extern void _eventLabels(string eventId, string label,string label_1, bool isAiolos);
        public static void Eventid(string eventId, string label, string label_1, bool isAiolos)
        {
			if (Application.isEditor) {
				return;
			}
			// Each label gets the "-1" default on its own, so one can be real while the other is
			// defaulted.
			if (string.IsNullOrEmpty(label)) {
				label = "-1";
			}
			if (string.IsNullOrEmpty(label_1)) {
				label_1 = "-1";
			}

            _eventLabels(eventId, label, label_1, isAiolos);
        }
        #endregion
	}
}
