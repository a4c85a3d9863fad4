/*
 * Wraps a UnityAction in an AndroidJavaProxy so that Java code can call it through the named Java
 * listener interface. Outside the editor and off iOS it builds the proxy. Otherwise GetLogFunction
 * returns null.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Talmenix.Uno.LogCat
{
	public class LogFuncListener
	{
		public class LogFunction : AndroidJavaProxy
		{
			private UnityAction _func;

			public LogFunction(UnityAction func)
                : base("com.talmenix.listeners.LogFuncListener")
			{
				this._func = func;
			}

			/// <summary>
			/// The name must match the Java interface method. Java calls it on a non-Unity thread,
			/// so the action is queued onto the main thread instead of being run directly.
			/// </summary>
			public virtual void onClick()
			{
				if (_func != null)
				{
					ThreadHelper.QueueOnMainThread(() => { _func(); });
				}
			}
		}

		private LogFunction _logFunction;

        public LogFuncListener(UnityAction func)
        {
            if(!Application.isEditor && !LazyEasyAccess<BasicEntry>.Ins.IsIOSPlatform()) _logFunction = new LogFunction(func);
        }

		public LogFunction GetLogFunction()
		{
			return _logFunction;
		}
	}
}
