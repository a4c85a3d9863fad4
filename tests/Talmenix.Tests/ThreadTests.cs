/*
 * Checks ThreadHelper. Work queued from a worker thread waits for a frame and then runs on the
 * test's own thread, while work queued from the main thread runs inside the call. Thread-pool work
 * receives its state object. A second ThreadHelper component cannot exist next to the first.
 */
using System;
using System.Threading;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J7: ThreadHelper hands work from other threads to the main thread's next frame.</summary>
	public class ThreadTests : PlayerTest
	{
		internal static void StartThreadHelper()
		{
			new GameObject("[ThreadHelper]").AddComponent<ThreadHelper>();
		}

		[Fact]
		public void WorkFromAnotherThreadRunsOnTheNextFrame()
		{
			StartThreadHelper();
			int ranOn = 0;
			var worker = new Thread(() => ThreadHelper.QueueOnMainThread(() => ranOn = Environment.CurrentManagedThreadId));
			worker.Start();
			// Join makes sure the work was queued before checking that it has not run.
			worker.Join();
			Assert.Equal(0, ranOn);
			Player.Frame();
			Assert.Equal(Environment.CurrentManagedThreadId, ranOn);

			bool atOnce = false;
			// Queued from the main thread, the action has run before the call returns.
			ThreadHelper.QueueOnMainThread(() => atOnce = true);
			Assert.True(atOnce);

			object state = null;
			var done = new ManualResetEventSlim();
			ThreadHelper.QueueOnThreadPool(s => { state = s; done.Set(); }, "state");
			// The wait is capped at 5 s so a lost callback fails the test instead of hanging it.
			Assert.True(done.Wait(5000));
			Assert.Equal("state", state);

			var second = new GameObject("second");
			// A second ThreadHelper is removed straight away, while its GameObject stays.
			Assert.True(second.AddComponent<ThreadHelper>() == null);
			Assert.True(second != null);
		}
	}
}
