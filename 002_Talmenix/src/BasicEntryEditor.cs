/*
 * Editor-related queries that return only constants: false for the orientation and batch-mode
 * checks, and null for every path, whatever argument is passed.
 */
using Talmenix.Uno;

public sealed class BasicEntryEditor : LazyEasyAccess<BasicEntryEditor> {
    /// <summary>
    /// 屏幕方向是否是竖屏
    /// </summary>
    /// <returns></returns>
    public bool IsOrientationPortrait() {
        return false;
    }

    public string ProjectRoot() {
        return null;
    }

    public string AssetDatabaseRelativePath(string absPath) {
        return null;
    }

    public string UnoRootDir() {
        return null;
    }

    public string UnoSecretDir() {
        return null;
    }

    public bool IsInBatchMode() {
        return false;
    }
}
