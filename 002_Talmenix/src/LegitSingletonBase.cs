using UnityEngine;

/// <summary>
/// Singleton base: _instance is the T whose Awake ran last, until that one is destroyed.
/// </summary>
public abstract class LegitSingletonBase<T> : MonoBehaviour where T : MonoBehaviour {
    protected static T _instance;

    protected virtual void Awake() {
        _instance = this as T;
        OnAwake();
    }

    void OnDestroy() {
        OnDestroying();
        if (_instance == this) {
            _instance = null;
        }
    }

    protected virtual void OnAwake() {
    }

    protected virtual void OnDestroying() {
    }
}
