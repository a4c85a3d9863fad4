/*
 * Effect contract with two parameterless members, Play and Hide.
 */
using UnityEngine;
namespace Talmenix.Uno
{
    /// <summary>
    /// 特效接口
    /// </summary>
    public interface ISmartEffect
    {
        void Play();
        void Hide();
    }
}
