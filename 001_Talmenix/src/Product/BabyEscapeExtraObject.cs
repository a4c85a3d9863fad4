/*
 * Pairs an arbitrary object reference with a callback to run when an escape succeeds. Both are set
 * only through the constructor.
 */
using System;

namespace Talmenix.Product
{
    /// <summary>
    /// 基础的传递引用+成功返回事件
    /// </summary>
    public class BabyEscapeExtraObject
    {
        public BabyEscapeExtraObject(object @ref, Action onEscape)
        {
            Ref = @ref;
            OnEscape = onEscape;
        }

        /// <summary>
        /// 外部引用
        /// </summary>
        public object Ref { get; private set; }

        /// <summary>
        /// 成功返回的事件
        /// </summary>
        public Action OnEscape { get; private set; }
    }
}
