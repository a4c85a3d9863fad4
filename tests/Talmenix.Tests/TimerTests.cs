/*
 * Runs TimerSystem timers against Player frames of chosen length. It checks firing counts, what an
 * interval passes its callback when a long frame spans several intervals, and that timers stop
 * when removed or when their owner is destroyed. SimpleTimerMono and SimpleTimer are then checked
 * for progress, restart, reset and interval behaviour.
 */
using System;
using System.Collections.Generic;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J6: TimerSystem timeouts and intervals as frames pass, their owners, SimpleTimer and SimpleTimerMono.</summary>
	public class TimerTests : PlayerTest
	{
		[Fact]
		public void TimeoutFiresOnceAndIntervalCountsEveryInterval()
		{
			var owner = new GameObject("owner");
			int timeouts = 0;
			var counts = new List<int>();
			TimerSystem.Timeout(owner, 0.5f, () => timeouts++);
			var interval = TimerSystem.Interval(owner, 0.25f, counts.Add);
			// Four 0.125 s frames make 0.5 s, so the timeout fires once and the 0.25 s interval
			// twice, passing 1 and 2.
			Player.Frames(4, 0.125f);
			Assert.Equal(1, timeouts);
			Assert.Equal(new[] { 1, 2 }, counts);

			// One 0.875 s frame brings the total to 1.375 s. The callback runs once, passing 3,
			// while TriggerTimes reaches 5. The next 0.125 s frame makes 1.5 s and passes 6.
			Player.Frame(0.875f);
			Assert.Equal(new[] { 1, 2, 3 }, counts);
			Assert.Equal(5, interval.TriggerTimes);
			Player.Frame(0.125f);
			Assert.Equal(new[] { 1, 2, 3, 6 }, counts);

			TimerSystem.RemoveTimer(interval);
			Player.Frames(8, 0.125f);
			Assert.Equal(4, counts.Count);
			Assert.Equal(1, timeouts);
		}

		[Fact]
		public void RemovedOrDestroyedOwnersTimersStop()
		{
			var a = new GameObject("a");
			var b = new GameObject("b");
			var fired = new int[3];
			TimerSystem.Interval(a, 0.1f, n => fired[0]++);
			TimerSystem.Timeout(a, 0.1f, () => fired[0]++);
			TimerSystem.Interval(b, 0.1f, n => fired[1]++);
			// The test instance, a plain object, owns this timer, and it fires once in ten frames.
			TimerSystem.Interval(this, 0.1f, n => fired[2]++);
			// The object cast selects the overload taking an owner, which stops both of a's
			// timers.
			TimerSystem.RemoveTimer((object)a);
			UnityEngine.Object.Destroy(b);
			Player.Frames(10);
			Assert.Equal(new[] { 0, 0, 1 }, fired);

			// A null owner returns null and logs an error.
			Assert.Null(TimerSystem.Timeout(null, 1, () => { }));
			Assert.Contains("Error: thisObj不能为空", Player.Logs);
		}

		[Fact]
		public void SimpleTimerMonoCountsDownAndTimerRulesHold()
		{
			var timer = new GameObject("t").AddComponent<SimpleTimerMono>().Core;
			int fired = 0;
			timer.OnTrigger += n => fired++;
			// Two 0.125 s frames give progress 0.5, so -0.5 runs as a 0.5 s timer; starting again
			// while running throws.
			timer.Start(-0.5f);
			Assert.Throws<InvalidOperationException>(() => timer.Start(1));
			Player.Frames(2, 0.125f);
			Assert.Equal(0.5f, timer.Progress);
			Player.Frames(4, 0.125f);
			Assert.True(timer.Completed);
			Assert.Equal(1, fired);

			// Stop(true) resets both TriggerTimes and Time to 0.
			timer.Stop(true);
			Assert.Equal(0, timer.TriggerTimes);
			Assert.Equal(0, timer.Time);
			// In Interval mode with 0 the timer fires on every Update.
			var every = new SimpleTimer(SimpleTimerMode.Interval);
			every.Start(0);
			every.Update();
			every.Update();
			Assert.Equal(2, every.TriggerTimes);
			every.Reset();
			Assert.False(every.IsRunning);
			Assert.Equal(0, every.TriggerTimes);
		}
	}
}
