/*
 * Static entry points for the Android self-update and update-check calls. Each is skipped for
 * Chinese international builds and otherwise queued onto the main thread as a static Java call.
 */
using UnityEngine;
using Talmenix.Uno;

namespace Talmenix.Product
{
  public class AppUpdatePlugin
  {
    public AppUpdatePlugin()
    {
    }

    public static void SelfUpdate(bool needProgressDialog)
    {
      bool isChinese = BasicEntryInternalExt.IsChineseInternational(BasicEntry.Ins);

      if (isChinese)
      {
        return;
      }

      ThreadHelper.QueueOnMainThread(() => { BabyAndroid.CallStatic("selfUpdate", needProgressDialog); });
    }


    public static void GetUpdateInfo(string packageName, int versionCode, System.Action<string> appUpdateListener)
    {
      // In the editor the callback is never invoked.
      if (Application.isEditor)
        return;
      bool isChinese = BasicEntryInternalExt.IsChineseInternational(BasicEntry.Ins);
      if (isChinese)
      {
        // Callers still get an answer here: an empty string, delivered synchronously before the
        // method returns.
        appUpdateListener(string.Empty);
        return;
      }

      ThreadHelper.QueueOnMainThread(() =>
      {
        BabyAndroid.CallStatic("getUpdateInfo", packageName, versionCode, new AppUpdateListener(appUpdateListener));
      });
    }

    [System.Obsolete("需要这个功能请跟框架组反馈")]
    public static void StartDownload(string url, AndroidJavaProxy downloadListener)
    {
    }
  }
}
