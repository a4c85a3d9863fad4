/*
 * Measures wall-clock time from construction and logs it when stopped; Dispose stops it if it is
 * still running. Paused spans are excluded: each running stretch is added to _lastTimeSpan, and
 * Resume restarts _time.
 */
namespace Talmenix.Uno
{
	using System;
	using UnityEngine;

	/// <summary>
	/// 备用运行时秒表,要用using包起来才支持pause和resume,默认会把范围内的操作运行时间打印
	/// </summary>
	public class RealtimeStopwatch : IDisposable
	{
		protected string _desc;
		protected TimeSpan _lastTimeSpan;
		protected DateTime _time;

		public RealtimeStopwatch(string description)
		{
			_desc = description;
			this.Start();
		}

		public bool Paused { get; private set; }
		public bool IsRunning { get; private set; }

		public virtual void Start()
		{
			this.IsRunning = true;
			_time = DateTime.Now;
			_lastTimeSpan = default(TimeSpan);
		}

		public virtual void Pause()
		{
			this.CheckIsRunning();
			var deltaTimeSpan = DateTime.Now - _time;
			_lastTimeSpan += deltaTimeSpan;
			this.Paused = true;
		}

		public virtual void Resume()
		{
			this.CheckIsRunning();
			_time = DateTime.Now;
			this.Paused = false;
		}

		public virtual void Stop()
		{
			this.CheckIsRunning();
			// While paused, the last stretch was already added by Pause. Running 1.5 s, pausing 2
			// s, then running 0.5 s logs 2.0000 seconds.
			if (!this.Paused)
			{
				var deltaTimeSpan = DateTime.Now - _time;
				_lastTimeSpan += deltaTimeSpan;
			}
			this.IsRunning = false;
			this.DisplayResult();
			// Cleared after the result is shown, so the total can be read only inside
			// DisplayResult.
			_lastTimeSpan = default(TimeSpan);
		}

		protected virtual void DisplayResult()
		{
			Debug.Log(_desc + "\ntook: " + (_lastTimeSpan.TotalMilliseconds / 1000.0).ToString("F4") + " seconds.");
		}

		private void CheckIsRunning()
		{
			if (!this.IsRunning)
			{
				throw new InvalidOperationException("Stopwatch is not Started yet!");
			}
		}

		public void Dispose()
		{
			if (this.IsRunning)
			{
				this.Stop();
			}
		}
	}
}
