using UnityEngine;
using Talmenix.Uno;

/// <summary>
/// Every member returns false or null on every platform; callers must treat a null path as
/// unavailable.
/// </summary>
public sealed class BasicEntryEditor : LazyEasyAccess<BasicEntryEditor> {
    /// <summary>
    /// 屏幕方向是否是竖屏
    /// </summary>
    /// <returns></returns>
    public bool IsOrientationPortrait() {
        if (Application.isEditor) {
        }
        return false;
    }

    public string ProjectRoot() {
        if (Application.isEditor) {
        }
        return null;
    }

    public string AssetDatabaseRelativePath(string absPath) {
        if (Application.isEditor) {
        }
        return null;
    }

    public string UnoRootDir() {
        if (Application.isEditor) {
        }
        return null;
    }

    public string UnoSecretDir() {
        if (Application.isEditor) {
        }
        return null;
    }

    public bool IsInBatchMode() {
        if (Application.isEditor) {
        }
        return false;
    }
}
