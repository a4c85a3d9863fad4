using UnityEngine;

namespace Talmenix.Product
{
    /// <summary>
    /// Static bridge to the app's Java side, the class BabyAndroid of the plugin package. Every
    /// member is one Java static call; the game code decides when a device is there.
    /// </summary>
    public static class BabyAndroid
    {
        private static readonly AndroidJavaClass _babyAndroid = new AndroidJavaClass("com.lormevo.talmenix.plugins.BabyAndroid");

        public static void CallStatic(string method, params object[] args)
        {
            _babyAndroid.CallStatic(method, args);
        }

        public static T CallStatic<T>(string method, params object[] args)
        {
            return _babyAndroid.CallStatic<T>(method, args);
        }

        /// <summary>
        /// The app's closing advertisement, which also takes care of leaving the app.
        /// </summary>
        public static void ShowClosingAdvertisement()
        {
            CallStatic("showClosingAdvertisement");
        }

        public static void ShowToast(string text)
        {
            CallStatic("showToast", text);
        }

        public static void SetKeyChain(string key, string value)
        {
            CallStatic("setKeyChain", key, value);
        }

        public static string GetKeyChain(string key)
        {
            return CallStatic<string>("getKeyChain", key);
        }

        public static void DeleteKeyChain(string key)
        {
            CallStatic("deleteKeyChain", key);
        }

        /// <summary>
        /// Paths are relative to the app's private files folder.
        /// </summary>
        public static bool IsExistInFilesDir(string path)
        {
            return CallStatic<bool>("isExistInFilesDir", path);
        }

        public static byte[] ReadFromFilesDir(string path)
        {
            return CallStatic<byte[]>("readFromFilesDir", path);
        }

        public static void WriteToFilesDir(string path, byte[] bytes)
        {
            CallStatic("writeToFilesDir", path, bytes);
        }
    }
}
