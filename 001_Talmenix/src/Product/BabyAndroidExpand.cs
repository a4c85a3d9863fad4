/*
 * Static helpers that pass app install, uninstall, launch, toast and store requests to a Java
 * plugin class through JNI, and route the record-permission check either to that plugin on Android
 * or to a native function on iOS. The static constructor creates the plugin handle only outside
 * the Unity editor. Every method that uses that handle first checks for the editor and returns a
 * fixed result there.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using Talmenix.Uno;

namespace Talmenix.Product
{
    public class BabyAndroidExpand
    {
        static BabyAndroidExpand()
        {
            if (Application.isEditor)
            {
                return;
            }
            _pluginSystem = new AndroidJavaClass("com.lormevo.talmenix.plugins.PluginSystem");
        }

        public static bool IsAppInstalled(string packageName)
        {
            // The app's own identifier counts as installed without asking the platform, so this
            // answer also holds in the editor.
            if (packageName == LazyEasyAccess<BasicEntry>.Ins.Identifier())
            {
                return true;
            }
            if (Application.isEditor)
            {
                return false;
            }
            return _pluginSystem.CallStatic<bool>("isAppInstalled", packageName);
        }

        public static int CheckExternalStoragePermission()
        {
            // The editor gets 0 without any platform call. On a device the result comes straight
            // from the activity's permission check for the external-storage permission string.
            if (Application.isEditor)
            {
                return 0;
            }
            return Talmenix.Uno.Internal.Activity.CheckSelfPermission(PermissionStrings.EXTERNAL_STORAGE);
        }

        public static void InstallApp(string path)
        {
            // Install and uninstall are skipped on iOS as well as in the editor, while LaunchApp
            // and LaunchMarket check only for the editor.
            if(Application.isEditor || LazyEasyAccess<Talmenix.Uno.BasicEntry>.Ins.IsIOSPlatform())
            {
                return;
            }
            _pluginSystem.CallStatic("installApp", path);
        }

        public static void UnInstallApp(string appKey)
        {
            if(Application.isEditor || LazyEasyAccess<Talmenix.Uno.BasicEntry>.Ins.IsIOSPlatform())
            {
                return;
            }
            _pluginSystem.CallStatic("uninstallApp", appKey);
        }

        public static void MakeText(string text, int duration = 2)
        {
            if (Application.isEditor || LazyEasyAccess<Talmenix.Uno.BasicEntry>.Ins.IsIOSPlatform())
            {
                return;
            }
            // The toast call is posted to the Android UI thread rather than made on the caller's
            // thread. Duration is passed through unchanged and defaults to 2.
            Talmenix.Uno.Internal.Activity.RunOnUiThread(() =>
            {
                _pluginSystem.CallStatic("makeText", text, duration);
            });
        }


        public static void LaunchApp(string packageName)
        {
            if(Application.isEditor)
            {
                return;
            }
            _pluginSystem.CallStatic("launchApp", packageName);
        }

        [Obsolete("请用使用 NativeEntry.Ins.LaunchMarket(string id)")]
        public static void LaunchMarket(string id)
        {
            // The id is logged before the editor check, so the log line also appears in the
            // editor.
            Debug.Log("LaunchMarket " + id);
            if (Application.isEditor)
            {
                return;
            }
            _pluginSystem.CallStatic("launchMarket", id);
        }

        public static void LaunchSamsungMarket(string packageName)
        {
            if(Application.isEditor)
            {
                return;
            }
            _pluginSystem.CallStatic("launchSamsungMarket", packageName);
        }

        /// <summary>
        /// 判断屏幕长宽比是否达到全面屏比例
        /// </summary>
        public static bool IsFullScreenSize
        {
            get
            {
                int longSize;
                int widthSize;
                // Orientation decides which screen side counts as the long one, so the ratio is
                // always long side over short side.
                if (LazyEasyAccess<Talmenix.Uno.BasicEntry>.Ins.IsPortrait())
                {
                    longSize = Screen.height;
                    widthSize = Screen.width;
                }
                else
                {
                    longSize = Screen.width;
                    widthSize = Screen.height;
                }
                // Multiplying by 1.0f forces float division; integer division would turn 1920/1080
                // into 1. For example, 2340x1080 gives about 2.17, which is at least 1.9 and
                // returns true, while 1920x1080 gives about 1.78 and returns false. A zero short
                // side gives infinity, which counts as full screen.
                float ratio = longSize * 1.0f / widthSize;
                if (ratio >= 1.9f)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 判断是否有录音权限
        /// </summary>
        /// <returns></returns>
        public static bool HasRecordPermissionAuthorization()
        {
            if (Application.isEditor)
            {
                return true;
            }
            // Platforms that are neither Android nor iOS fall through and report true, the same as
            // the editor.
            if (Talmenix.Uno.LazyEasyAccess<Talmenix.Uno.BasicEntry>.Ins.IsAndroidPlatform())
            {
                return _pluginSystem.CallStatic<bool>("HasRecordPermission");
            }
            else if (Talmenix.Uno.LazyEasyAccess<Talmenix.Uno.BasicEntry>.Ins.IsIOSPlatform())
            {
                return BabyAndroidExpand._hasRecordPermissionAuthorization();
            }
            return true;
        }

        //导入方法
        [DllImport("__Internal", EntryPoint = "_hasRecordPermissionAuthorization")]
        private static extern bool _hasRecordPermissionAuthorization();

        //导入方法
        [DllImport("__Internal", EntryPoint = "_openSettings")]
        private static extern bool _openSettings();

        //导入方法
        [DllImport("__Internal", EntryPoint = "_requestRecordPermission")]
        private static extern bool _requestRecordPermission();

        /// <summary>
        /// Assigned only by the static constructor and left null in the editor, which is why each
        /// method returns before using it there.
        /// </summary>
        private static AndroidJavaClass _pluginSystem;
    }

}
