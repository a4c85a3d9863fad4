/*
 * Tests LogFuncListener, whose Android Java proxy receives onClick on another thread and runs the
 * action on the main thread during the next frame. It also tests the text form of AutoLog.
 */
using System;
using System.Threading;
using Talmenix.Uno.LogCat;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J25: AutoLog text and LogFuncListener's proxy.</summary>
	public class LogCatTests : PlayerTest
	{
		[Fact]
		public void JavaClickOnTheProxyRunsOnTheMainThreadNextFrame()
		{
			Player.Platform = RuntimePlatform.Android;
			// Starting ThreadHelper records the main thread. The click made on the Java thread
			// therefore waits until Player.Frame.
			ThreadTests.StartThreadHelper();
			int clicks = 0;
			var proxy = new LogFuncListener(() => clicks++).GetLogFunction();
			Assert.Equal("com.talmenix.listeners.LogFuncListener", proxy.javaInterfaceName);
			var java = new Thread(() => proxy.Invoke("onClick", new object[0]));
			java.Start();
			java.Join();
			Assert.Equal(0, clicks);
			Player.Frame();
			Assert.Equal(1, clicks);

			// No proxy is made in the editor or on iOS.
			Player.IsEditor = true;
			Assert.Null(new LogFuncListener(() => clicks++).GetLogFunction());
			Player.IsEditor = false;
			Player.Platform = RuntimePlatform.IPhonePlayer;
			Assert.Null(new LogFuncListener(() => clicks++).GetLogFunction());
		}

		[Fact]
		public void AutoLogTextJoinsTimeMessageAndStack()
		{
			var time = new DateTime(2020, 1, 2, 3, 4, 5);
			var log = new AutoLog { time = time, LogString = "boom", StackTrace = "at Game.Update()", type = LogType.Error };
			// ToString joins time, message and stack trace with newlines.
			Assert.Equal(time + "\nboom\nat Game.Update()", log.ToString());
		}
	}
}
