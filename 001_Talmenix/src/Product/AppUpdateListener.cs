/*
 * Bridges a Java update-check callback into C#: when Java calls onCheckComplete with a URL, it is
 * logged and passed to the supplied delegate.
 */
using UnityEngine;
using System;

namespace Talmenix.Product
{
	public class AppUpdateListener : AndroidJavaProxy
	{
		private Action<string> updateDelegate;

		public AppUpdateListener (Action<string> del) : base ("com.talmenix.listeners.AppUpdateListener")
		{
			updateDelegate = del;
		}

		public virtual void onCheckComplete(string url) {
			Debug.Log ("AppUpdateListener onCheckComplete " + url);
			if (null != updateDelegate) {
				updateDelegate (url);
			}
		}
	}

}
