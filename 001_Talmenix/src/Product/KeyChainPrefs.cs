namespace Talmenix.Product
{
	using UnityEngine;
	using System.Collections.Generic;
	using Talmenix.Uno;
	
	public class KeyChainPrefs
	{
		static Dictionary<string, string> cacheDictionary = new Dictionary<string, string>();

		public KeyChainPrefs()
		{
		}

		public static void SetKeyChain (string key, string value)
		{
			if (Application.isEditor) {
				Talmenix.Uno.AppSettings.Current.SetValue (key, value);
				return;
			}
			if (SetCache (key, value)) {
				SetKeychainValue (key, value);
			}
		}

		public static string GetKeyChain (string key)
		{
			if (Application.isEditor) {
				return Talmenix.Uno.AppSettings.Current.GetString (key);
			}
			string v = GetCache (key);
			if (v == null) {
				v = GetKeychainValue (key);
				SetCache (key, v);
			}
			return v;
		}

		public static void DeleteKeyChain (string key)
		{
			if (Application.isEditor) {
				Talmenix.Uno.AppSettings.Current.DeleteKey (key);
				return;
			}
			DeleteCache (key);
			DeleteKeychain (key);
		}

		static bool DeleteCache (string key)
		{
			if (cacheDictionary.ContainsKey (key)) {
				cacheDictionary.Remove (key); 
				return true;
			}
			return false;
		}

		static bool SetCache (string key, string value)
		{
			if (value != GetCache (key)) {
				cacheDictionary [key] = value;
				return true;
			}
			return false;
		}

		static string GetCache (string key)
		{
			if (cacheDictionary.ContainsKey (key)) {
				return cacheDictionary [key];
			}
			return null;
		}

		public static void ClearCache ()
		{
			cacheDictionary.Clear ();
		}

		static void SetKeychainValue (string key, string value)
		{
			BasicEntry entry = LazyEasyAccess<BasicEntry>.Ins;
			if (entry.IsIOSPlatform ()) {
				#if UNITY_IOS && !UNITY_EDITOR
			BabyIOS.SetKeychainValue (key, value);
				#endif
			} else if (entry.IsAndroidPlatform () && BabyAndroidExpand.CheckExternalStoragePermission () == 0) {
				BabyAndroid.SetKeyChain (key, value);
			}
		}

		static string GetKeychainValue (string key)
		{
			string v = string.Empty;
			BasicEntry entry = LazyEasyAccess<BasicEntry>.Ins;
			if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform ()) {
				#if UNITY_IOS && !UNITY_EDITOR
			v = BabyIOS.GetKeychainValue (key);
				#endif
			} else if (entry.IsAndroidPlatform () && BabyAndroidExpand.CheckExternalStoragePermission () == 0) {
				v = BabyAndroid.GetKeyChain (key);
			}
			return v;
		}

		static void DeleteKeychain (string key)
		{
			if (LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform ()) {
			#if UNITY_IOS && !UNITY_EDITOR
			BabyIOS.DeleteKeychain (key);
			#endif
			} else if (LazyEasyAccess<BasicEntry>.Ins.IsAndroidPlatform () && BabyAndroidExpand.CheckExternalStoragePermission () == 0) {
				BabyAndroid.DeleteKeyChain (key);
			}

		}
	}
}
