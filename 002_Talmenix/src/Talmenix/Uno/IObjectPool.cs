/*
 * Generic pool contract. Get hands out an object and Set takes one back with a bool result,
 * alongside DisposeObject and Dispose.
 */
using UnityEngine;

namespace Talmenix.Uno
{
    /// <summary>
    /// 对象池接口。
    /// </summary>
    /// <typeparam name="T">对象类型。</typeparam>
    public interface IObjectPool<T>
    {
        T Get();
        bool Set(T t);
        void Dispose();
        void DisposeObject(T t);
    }
}
