/*
 * Ins returns _instance as is and never creates one, so it can be null.
 */
using UnityEngine;
namespace Talmenix.Uno;

// MonoBehaviour的饿加载单例基类
public abstract class MonoSingleton<T> : LegitSingletonBase<T> where T : MonoBehaviour {
    public static T Ins {
        get {
            return _instance;
        }
    }
}
