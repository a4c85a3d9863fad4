/*
 * Runs SimpleTimers from one persistent object, each timer tied to an owner object. The static
 * Timeout and Interval helpers register and start a timer. Update advances the timers every frame
 * and drops any whose owner is null or a destroyed Unity object, or whose timeout has completed.
 */
namespace Talmenix.Uno
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// 简易计时器组合处理,生命周期在部分情况下应跟随对象
	/// </summary>
	public class TimerSystem : LazyMonoSingleton<TimerSystem>
	{
		public class Item
		{
			public SimpleTimer timer;
			public object refObject;
		}
		private List<Item> items = new List<Item>();

		protected override void OnAwake()
		{
			this.gameObject.name = "[TimerSystem]";
			GameObject.DontDestroyOnLoad(this.gameObject);
		}

		public static SimpleTimer Timeout(object thisObj, float timeout, Action onComplete)
		{
			if (thisObj == null)
			{
				Debug.LogError("thisObj不能为空");
				return null;
			}
			var timer = new SimpleTimer(SimpleTimerMode.Timeout);
			var item = new Item() { refObject = thisObj, timer = timer };
			TimerSystem.Ins.items.Add(item);
			// The count passed by the timer is dropped, since the completion callback takes no
			// arguments.
			timer.OnTrigger += times => onComplete();
			timer.Start(timeout);
			return timer;
		}

		public static SimpleTimer Interval(object thisObj, float interval, Action<int> onTrigger)
		{
			if (thisObj == null)
			{
				Debug.LogError("thisObj不能为空");
				return null;
			}
			var timer = new SimpleTimer(SimpleTimerMode.Interval);
			var item = new Item() { refObject = thisObj, timer = timer };
			TimerSystem.Ins.items.Add(item);
			timer.OnTrigger += onTrigger;
			timer.Start(interval);
			return timer;
		}

		public static void RemoveTimer(object thisObject)
		{
			var idx = TimerSystem.Ins.items.Count;
			while (idx-- > 0)
			{
				// Removes every timer registered for this owner; the timers are not stopped, only
				// no longer updated.
				if (TimerSystem.Ins.items[idx].refObject == thisObject)
				{
					TimerSystem.Ins.items.RemoveAt(idx);
				}
			}
		}

		public static void RemoveTimer(SimpleTimer timer)
		{
			var idx = TimerSystem.Ins.items.Count;
			while (idx-- > 0)
			{
				if (TimerSystem.Ins.items[idx].timer == timer)
				{
					TimerSystem.Ins.items.RemoveAt(idx);
					break;
				}
			}
		}

		private void Update()
		{
			var idx = items.Count;
			// Walking backwards lets RemoveAt run without skipping the items not yet visited.
			while (idx-- > 0)
			{
				// A callback may have removed several timers.
				if (idx >= items.Count)
				{
					continue;
				}
				var item = items[idx];
				// 自动处理引用对象为null和销毁的状况
				if (item.refObject == null || item.timer.Completed || ((item.refObject is UnityEngine.Object) && (item.refObject as UnityEngine.Object) == null))
				{
					items.RemoveAt(idx);
					continue;
				}
				item.timer.Update();
			}
		}
	}
}
