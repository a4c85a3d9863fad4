/*
 * Logs messages to the console and, in debug builds or the editor, also keeps the latest ones in a
 * list that OnGUI draws at the lower right. The static methods go through GetIns, which creates a
 * persistent GameObject with this component when none exists. This lets SetGuiStyle,
 * SetMaximumMessageCount and Log be called before any setup.
 */
using System.Collections.Generic;
using UnityEngine;
using Talmenix.Uno;

public class ScreenDebug : MonoSingleton<ScreenDebug> {
    private string _debugString;
    private int _count;
    private List<string> _debugList;
    private GUIStyle _gs;

    private static ScreenDebug GetIns() {
        if (ScreenDebug.Ins == null) {
            GameObject debugGo = new GameObject("&Uno_ScreenDebug");
            // The new component is returned directly rather than read back through Ins.
            return debugGo.AddComponent<ScreenDebug>();
        } else {
            return ScreenDebug.Ins;
        }
    }

    public static void SetGuiStyle(GUIStyle gs) {
        GetIns()._gs = gs;
    }

    public static void SetMaximumMessageCount(int count) {
        GetIns()._count = count;
    }

    public static void Log(string s) {
        GetIns().PrintInfo(s);
    }

    protected override void OnAwake() {
        _gs = new GUIStyle();
        _gs.normal.textColor = Color.red;
        _gs.alignment = TextAnchor.LowerRight;
        _gs.fontSize = 30;

        DontDestroyOnLoad(gameObject);
    }

    public void PrintInfo(string s) {
        Debug.Log(s);

        // BasicEntry.IsDebugBuild returns false in the editor, so Application.isEditor is checked
        // separately.
        if (LazyEasyAccess<BasicEntry>.Ins.IsDebugBuild() || Application.isEditor) {
            if (_debugList == null) {
                _debugList = new List<string>();
            }

            // One line is removed before adding, so up to _count lines are kept, and at least one.
            // Example: a count of 3 shows 3 lines.
            if (_debugList.Count >= _count && _debugList.Count > 0) {
                _debugList.RemoveAt(0);
            }
            _debugList.Add(s);

            // 重新创建打印字符串
            _debugString = string.Empty;
            // The whole string is rebuilt from the list on every message, each line ending with a
            // newline.
            for (int i = 0; i < _debugList.Count; i++) {
                _debugString += _debugList[i] + "\n";
            }
        }
    }

    void OnGUI() {
        // The label spans from 15 pixels above the middle to the bottom of the screen; with
        // lower-right alignment the newest line sits at the bottom.
        GUI.Label(new Rect(0, Screen.height * 0.5f - 15f, Screen.width, Screen.height * 0.5f + 15f), _debugString, _gs);
    }
}
