/*
 * Checks windows on the shared WindowSystem stack. ProductBasicWindow scales its content from zero
 * to one on Open and back on Close, raising OnOpenComplete and OnCloseComplete only when each
 * tween ends. UnoWindow's OnOpen and OnClose can cancel. xUnit makes a new instance per test, so
 * the constructor runs before each one.
 */
using System.Collections.Generic;
using System.Linq;
using Talmenix.Product;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	public class WindowTests : PlayerTest
	{
		class PlainWindow : UnoWindow { }

		static WindowSystem Stack { get { return WindowSystem.Ins; } }

		public WindowTests()
		{
			// The stack is static: windows left open by an earlier run are taken off.
			foreach (var w in Stack.WindowStack.ToArray()) Stack.RemoveFromStack(w);
		}

		/// <summary>
		/// The content starts at scale zero on an inactive object, so Open has to activate the
		/// object and grow the content.
		/// </summary>
		static ProductBasicWindow NewWindow(out Transform content)
		{
			var go = new GameObject("window");
			content = new GameObject("content").transform;
			content.SetParent(go.transform);
			content.localScale = Vector3.zero;
			go.SetActive(false);
			var window = go.AddComponent<ProductBasicWindow>();
			window.windowContent = content;
			return window;
		}

		[Fact]
		public void ProductWindowTweensOpenAndClosedOnTheStack()
		{
			var window = NewWindow(out var content);
			int opened = 0, closed = 0;
			window.OnOpenComplete += (s, e) => opened++;
			window.OnCloseComplete += (s, e) => closed++;

			// Open pushes and activates at once. The tween is still running after 18 frames and
			// finished by 22.
			window.Open();
			Assert.True(window.gameObject.activeSelf);
			Assert.Same(window, Stack.TopWindow);
			Player.Frames(18);
			Assert.Equal(0, opened);
			Assert.InRange(content.localScale.x, 0.5f, 0.999f);
			Player.Frames(4);
			Assert.Equal(1, opened);
			Assert.Equal(Vector3.one, content.localScale);

			// Close takes the window off the stack at once, but deactivates it only when the close
			// tween ends, between 14 and 16 frames later.
			window.Close();
			Assert.False(Stack.HasWindow(window));
			Player.Frames(14);
			Assert.Equal(0, closed);
			Assert.True(window.gameObject.activeSelf);
			Player.Frames(2);
			Assert.Equal(1, closed);
			Assert.False(window.gameObject.activeSelf);
			Assert.Equal(Vector3.zero, content.localScale);
			Assert.DoesNotContain(Player.Logs, l => l.StartsWith("Error"));
		}

		[Fact]
		public void CloseDuringOpenTweenKillsIt()
		{
			var window = NewWindow(out var content);
			int opened = 0, closed = 0;
			window.OnOpenComplete += (s, e) => opened++;
			window.OnCloseComplete += (s, e) => closed++;
			// Closing 10 frames into the open tween means no open completion fires. The close
			// completes and the content ends at zero.
			window.Open();
			Player.Frames(10);
			window.Close();
			Player.Frames(30);
			Assert.Equal(0, opened);
			Assert.Equal(1, closed);
			Assert.Equal(Vector3.zero, content.localScale);
			Assert.False(window.gameObject.activeSelf);
		}

		[Fact]
		public void OpenAndCloseAreCancelableAndCloseAllGoesTopDown()
		{
			var a = new GameObject("a").AddComponent<PlainWindow>();
			var b = new GameObject("b").AddComponent<PlainWindow>();
			a.gameObject.SetActive(false);
			bool cancel = true;
			int opening = 0;
			a.OnOpen += (s, e) => { opening++; e.Canceled = cancel; };
			// A canceled open leaves the window closed, inactive and off the stack.
			a.Open();
			Assert.False(a.IsOpen);
			Assert.False(a.gameObject.activeSelf);
			Assert.Empty(Stack.WindowStack);

			cancel = false;
			// Opening an open window raises OnOpen again but does not push it twice.
			a.Open();
			a.Open();
			Assert.Equal(2, opening);
			b.Open();
			Assert.Equal(new UnoWindow[] { a, b }, Stack.WindowStack);

			a.OnClose += (s, e) => e.Canceled = cancel;
			cancel = true;
			// A canceled close keeps the window open and on the stack.
			a.Close();
			Assert.True(a.IsOpen);
			Assert.True(Stack.HasWindow(a));

			cancel = false;
			var order = new List<string>();
			a.OnCloseComplete += (s, e) => order.Add("a");
			b.OnCloseComplete += (s, e) => order.Add("b");
			// CloseAll closes from the top, so b completes before a.
			Stack.CloseAll();
			Assert.Equal(new[] { "b", "a" }, order);
			Assert.Empty(Stack.WindowStack);
			Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
		}
	}
}
