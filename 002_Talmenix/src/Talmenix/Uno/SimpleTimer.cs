/*
 * A frame-driven timer that Update advances with Unity's deltaTime. It fires OnTrigger once when
 * the time is reached in Timeout mode, or at every period in Interval mode. Progress, Completed
 * and TriggerTimes expose its state, and exceptions from handlers are logged instead of
 * propagating.
 */
namespace Talmenix.Uno
{
	using System;
	using UnityEngine;

	/// <summary>
	/// 简易计时器
	/// </summary>
	public class SimpleTimer
	{
		private float currentTime;

		public SimpleTimer(SimpleTimerMode mode = SimpleTimerMode.Timeout)
		{
			this.Mode = mode;
		}

		// 开始走时倒计时,倒计时结束之后IsRunning为false
		public bool IsRunning { get; private set; }
		public bool Completed
		{
			get
			{
				// True once a timeout has run out. The end branch pins currentTime to Time, so
				// Progress is exactly 1, and a zero-time timeout counts as 1 after firing.
				return this.Mode == SimpleTimerMode.Timeout && !this.IsRunning && this.Progress == 1;
			}
		}

		public float Time { get; private set; }
		public int TriggerTimes { get; private set; }
		public SimpleTimerMode Mode { get; private set; }
		public event Action<int> OnTrigger;
		public float Progress
		{
			get
			{
				if (this.Time == 0)
				{
					// A zero-time timer is done once it has fired.
					return this.TriggerTimes > 0 ? 1 : 0;
				}
				return this.currentTime / this.Time;
			}
		}

		/// <summary>
		/// 计时器启动,会重置累计时间
		/// </summary>
		public void Start(float time)
		{
			if (this.IsRunning)
			{
				throw new InvalidOperationException("SimpleTimer is already running");
			}

			// A negative duration is treated as its absolute value; TriggerTimes is not reset
			// here.
			if (time < 0)
			{
				time = -time;
			}

			this.Time = time;
			this.currentTime = 0;
			this.IsRunning = true;
		}

		/// <summary>
		/// Unity线程更新
		/// 如果计时器开启
		/// </summary>
		public void Update()
		{
			if (this.IsRunning == false)
			{
				return;
			}

			// 时间等于0的情况下算一次循环,但是触发一次循环事件
			if (this.Time == 0)
			{
				this.TriggerTimes++;
				this.Trigger();

				if (this.Mode == SimpleTimerMode.Timeout)
				{
					this.IsRunning = false;
				}
				return;
			}

			this.currentTime += UnityEngine.Time.deltaTime;
			if (this.currentTime >= this.Time)
			{
				this.TriggerTimes++;
				this.Trigger();

				// 处理循环重置
				if (this.Mode == SimpleTimerMode.Interval)
				{
					this.currentTime -= this.Time;
					// Extra whole periods caught up in a long frame are counted but not fired.
					// With Time 0.5 and a 1.2 s frame the handler sees 1, the count ends at 2 with
					// 0.2 carried, and the next event reports 3.
					while (this.currentTime >= this.Time)
					{
						this.TriggerTimes++;
						this.currentTime -= this.Time;
					}
				}
				// 倒计时的结束处理
				else
				{
					this.currentTime = this.Time;
					this.IsRunning = false;
				}
			}
		}

		/// <summary>
		/// 停止计时器
		/// </summary>
		public void Stop(bool resetData = false)
		{
			this.IsRunning = false;
			if (resetData)
			{
				this.Reset();
			}
		}

		/// <summary>
		/// 重置数据,并停止访问
		/// </summary>
		public void Reset()
		{
			if (this.IsRunning)
			{
				this.Stop(false);
			}
			this.Time = 0;
			this.currentTime = 0;
			this.TriggerTimes = 0;
		}

		private void Trigger()
		{
			try
			{
				if (this.OnTrigger != null)
				{
					this.OnTrigger(this.TriggerTimes);
				}
			}
			catch (Exception exception)
			{
				Debug.LogException(exception);
			}
		}
	}
}
