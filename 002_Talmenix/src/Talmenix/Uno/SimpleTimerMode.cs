using System.Threading;
using UnityEngine;

namespace Talmenix.Uno
{
	/// <summary>
	/// Timeout is 0 and Interval is 1, so an unset field reads as Timeout.
	/// </summary>
	public enum SimpleTimerMode
	{
		/// <summary>
		/// 超时
		/// </summary>
		Timeout,
		/// <summary>
		/// 间隔
		/// </summary>
		Interval,
	}
}
