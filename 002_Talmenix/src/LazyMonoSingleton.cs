/*
 * Ins creates the instance on first access: when _instance is null it builds a GameObject named
 * after T plus "(LazyMonoSingleton)" and adds T, then returns _instance.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour的懒加载单例基类
/// </summary>
public abstract class LazyMonoSingleton<T> : LegitSingletonBase<T> where T : MonoBehaviour {
    public static T Ins {
        get {
            if (_instance == null) {
                System.Type type = typeof(T);
                GameObject go = new GameObject(type.Name + "(LazyMonoSingleton)");
                go.AddComponent<T>();
            }

            return _instance;
        }
    }
}
