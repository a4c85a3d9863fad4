namespace Talmenix.Uno.Internal
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Calls on Unity's current Android activity.
	/// </summary>
	public static class Activity
	{
		static AndroidJavaObject Current
		{
			get
			{
				return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			}
		}

		/// <summary>
		/// Android's permission check code: 0 granted, -1 denied.
		/// </summary>
		public static int CheckSelfPermission(string permission)
		{
			return Current.Call<int>("checkSelfPermission", permission);
		}

		public static void RunOnUiThread(Action action)
		{
			Current.Call("runOnUiThread", new AndroidJavaRunnable(action));
		}
	}
}
