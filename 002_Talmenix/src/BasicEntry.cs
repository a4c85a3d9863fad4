/*
 * Answers platform and screen questions for the running player. In the editor it returns a fixed
 * answer instead: false for each check except IsPadSize, and "(null)" for the identifier.
 * IsPadSize reuses IsPortrait to put the longer side in width before taking the aspect ratio.
 */
using UnityEngine;
namespace Talmenix.Uno;

public sealed class BasicEntry : LazyEasyAccess<BasicEntry> {
    public bool IsIOSPlatform() {
        if (Application.isEditor) {
            return false;
        }
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public bool IsAndroidPlatform() {
        if (Application.isEditor) {
            return false;
        }
        return Application.platform == RuntimePlatform.Android;
    }

    public bool IsDebugBuild()
    {
        if (Application.isEditor)
        {
            return false;
        }
        return Debug.isDebugBuild;
    }

    public bool IsPortrait()
    {
        if (Application.isEditor)
        {
            return false;
        }
        return Screen.width < Screen.height;
    }

    public string Identifier()
    {
        if (Application.isEditor)
        {
            return "(null)";
        }
        return Application.identifier;
    }

    public bool IsPadSize(){
        int width;
        int height;

        // In portrait the sides are swapped, so the ratio is long side over short side; in the
        // editor IsPortrait is false and raw width over height is used.
        if (IsPortrait()) {
            // 竖屏
            height = Screen.width;
            width = Screen.height;
        } else {
            height = Screen.height;
            width = Screen.width;
        }

        float f = width * 1f / height;

        // Example: 2048x1536 gives 1.33 and counts as pad size; 1920x1080 gives 1.78 and does not.
        if (f < 1.5f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取网络状况
    /// </summary>
    /// <returns></returns>
    public NetworkReachability InternetReachability()
    {
        return Application.internetReachability;
    }
}
