/*
 * Exercises pointer input through Player's simulated pointer and frames. It covers AntiSpamClicker
 * and ButtonEvent on uGUI images, AntiSpamClicker3D on a box seen by a main camera,
 * UniversalRaycaster's ordered hit list, RayUtil's mouse rays and MouseSlideDetector's slide rule.
 * The helpers build the scene pieces, and UiObject lazily makes one shared Canvas. Tests that need
 * UI events add an EventSystem before anything else. Because a click right after a clicker is
 * created is held back, several tests run 61 frames before clicking.
 */
using System.Linq;
using Talmenix.Uno;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Talmenix.Tests
{
	public class PointerTests : PlayerTest
	{
		/// <summary>
		/// Static, so every UiObject call in a run parents under one Canvas; it is rebuilt only
		/// when Unity's null check reports it missing or destroyed.
		/// </summary>
		static Canvas canvas;

		/// <summary>A 100x100 graphic centred on the screen (910..1010, 490..590).</summary>
		static GameObject UiObject(string name, int layer = 0)
		{
			if (canvas == null) canvas = new GameObject("Canvas").AddComponent<Canvas>();
			// The layer parameter lets the raycaster test place a graphic on layer 2, which Cast
			// leaves out by default.
			var go = new GameObject(name) { layer = layer };
			go.transform.SetParent(canvas.transform);
			go.AddComponent<Image>();
			return go;
		}

		/// <summary>
		/// The camera from MainCamera sits at z -10 with Unity's default forward of +z. A box at z
		/// 0 is therefore nearer than one at z 5, and both lie on the ray through the screen
		/// centre.
		/// </summary>
		static GameObject Box(string name, float z)
		{
			var go = new GameObject(name);
			go.transform.position = new Vector3(0, 0, z);
			go.AddComponent<BoxCollider>();
			return go;
		}

		static void MainCamera()
		{
			var cam = new GameObject("Camera") { tag = "MainCamera" };
			cam.AddComponent<Camera>();
			cam.transform.position = new Vector3(0, 0, -10);
		}

		/// <summary>
		/// A negative releaseX means release where pressed. Each edge gets its own frame so down
		/// and up are seen separately, and a different release x acts as a drag.
		/// </summary>
		static void Click(float x, float y, float releaseX = -1)
		{
			Player.Pointer(x, y, true);
			Player.Frame();
			Player.Pointer(releaseX < 0 ? x : releaseX, y, false);
			Player.Frame();
		}

		[Fact]
		public void ButtonClicksReachClickerAndButtonEventOncePerInterval()
		{
			new GameObject("EventSystem").AddComponent<EventSystem>();
			var go = UiObject("button");
			var buttonEvent = go.AddComponent<ButtonEvent>();
			var clicker = go.AddComponent<AntiSpamClicker>();
			int clicks = 0, events = 0;
			object sender = null;
			clicker.Click += (s, e) => clicks++;
			clicker.clickEvent.AddListener(() => events++);
			buttonEvent.Click += (s, e) => sender = s;

			// This click comes right after creation. ButtonEvent still reports itself as sender,
			// but the clicker's interval has not passed, so its Click count stays 0.
			Click(960, 540);
			Assert.Same(buttonEvent, sender);
			Assert.Equal(0, clicks);
			Player.Frames(60);
			// Back-to-back clicks after 60 frames: only the first gets through, and clickEvent
			// counts exactly in step with the Click event.
			Click(960, 540);
			Click(960, 540);
			Assert.Equal(1, clicks);
			Assert.Equal(1, events);
			// Another 60 frames let the next click through again.
			Player.Frames(60);
			Click(960, 540);
			Assert.Equal(2, clicks);
		}

		[Fact]
		public void ClickerWithoutButtonUsesEventTriggerInItsMode()
		{
			new GameObject("EventSystem").AddComponent<EventSystem>();
			Player.Frames(61);
			int clicks = 0, downs = 0;
			var onClick = UiObject("click").AddComponent<AntiSpamClicker>();
			onClick.Click += (s, e) => clicks++;
			// Placed 300 px right, so at screen x 1260, clear of the first graphic. It is kept
			// inactive while clickMode is set, so the mode is in place before the component's
			// activation code runs. The EventTrigger found afterwards holds a single PointerDown
			// entry.
			var downGo = UiObject("down");
			((RectTransform)downGo.transform).anchoredPosition = new Vector2(300, 0);
			downGo.SetActive(false);
			var onDown = downGo.AddComponent<AntiSpamClicker>();
			onDown.clickMode = AntiSpamClickMode.MouseDown;
			onDown.Click += (s, e) => downs++;
			downGo.SetActive(true);
			Assert.Equal(EventTriggerType.PointerDown, downGo.GetComponent<EventTrigger>().triggers.Single().eventID);

			// In the default mode the press alone does nothing; the click fires on release.
			Player.Pointer(960, 540, true);
			Player.Frame();
			Assert.Equal(0, clicks);
			Player.Pointer(960, 540, false);
			Player.Frame();
			Assert.Equal(1, clicks);
			Player.Pointer(1260, 540, true);
			Player.Frame();
			Assert.Equal(1, downs);
		}

		[Fact]
		public void Clicker3DFiresOnPressOrOnClickWithoutDrag()
		{
			new GameObject("EventSystem").AddComponent<EventSystem>();
			MainCamera();
			var box = Box("box", 0).AddComponent<AntiSpamClicker3D>();
			int clicks = 0;
			box.Click += (s, e) => clicks++;
			Player.Frames(61);

			// Pressing at the centre and releasing 8 px away still counts, firing on release.
			Player.Pointer(960, 540, true);
			Player.Frame();
			Assert.Equal(0, clicks);
			Player.Pointer(968, 540, false);
			Player.Frame();
			Assert.Equal(1, clicks);
			Player.Frames(61);
			// Releasing 12 px away is treated as a drag and dropped, so the drag limit lies
			// between 8 and 12 px. The interval itself had already passed after the 61 frames.
			Click(960, 540, 972);
			Assert.Equal(1, clicks);
			// x 1500 misses the box, so no click is counted.
			Click(1500, 540);
			Assert.Equal(1, clicks);

			// In MouseDown mode the press fires on its own, since enough frames have passed since
			// the last accepted click.
			box.clickMode = AntiSpamClickMode.MouseDown;
			Player.Pointer(960, 540, true);
			Player.Frame();
			Assert.Equal(2, clicks);
		}

		[Fact]
		public void RaycasterListsGraphicsTopmostFirstByLayer()
		{
			var under = UiObject("under");
			var over = UiObject("over");
			var ignored = UiObject("ignored", 2);
			// Without an EventSystem the cast finds nothing, even though the pointer is over all
			// three graphics.
			Player.Pointer(960, 540, false);
			Assert.Empty(UniversalRaycaster.Cast());

			new GameObject("EventSystem").AddComponent<EventSystem>();
			// The later sibling is drawn over the earlier one, so over comes first; the layer-2
			// graphic is not listed.
			Assert.Equal(new[] { over, under }, UniversalRaycaster.Cast().Select(r => r.gameObject));
			Assert.True(UniversalRaycaster.IsOnTop(over));
			Assert.False(UniversalRaycaster.IsOnTop(under));
			// With -1 as the second argument the layer-2 graphic, created last and so drawn
			// topmost, counts as on top.
			Assert.True(UniversalRaycaster.IsOnTop(ignored, -1));
			// (10, 10) lies outside every graphic, so nothing is on top there.
			Player.Pointer(10, 10, false);
			Assert.False(UniversalRaycaster.IsOnTop(over));
		}

		[Fact]
		public void RayUtilHitsNearestOrAnyCollider()
		{
			MainCamera();
			var near = Box("near", 0);
			var far = Box("far", 5);
			Player.Pointer(960, 540, false);

			// The centre ray meets near first and reports its collider in the hit.
			Assert.True(RayUtil.CastFromMouse(near, out RaycastHit hit));
			Assert.Same(near.GetComponent<Collider>(), hit.collider);
			Assert.True(RayUtil.CastFromMouse(near.GetComponent<Collider>()));
			// CastFromMouse answers only for the nearest hit, so far, behind near, is false.
			// CastFromMouseAll sees both colliders.
			Assert.False(RayUtil.CastFromMouse(far));
			Assert.True(RayUtil.CastFromMouseAll(far, out var hits));
			Assert.Equal(2, hits.Length);
			Assert.True(RayUtil.CastFromMouseAll(far.GetComponent<Collider>()));
			// Layer 2 takes near out of the cast, leaving far as the nearest hit.
			near.layer = 2;
			Assert.True(RayUtil.CastFromMouse(far));

			// At x 1500 the ray misses both boxes, so neither form of the cast reports far.
			Player.Pointer(1500, 540, false);
			Assert.False(RayUtil.CastFromMouse(far));
			Assert.False(RayUtil.CastFromMouseAll(far));
		}

		[Fact]
		public void SlideNeedsLengthAndDirectionAcrossTheSeam()
		{
			var d = new MouseSlideDetector();
			// Starts a slide at the centre toward dir, moves the pointer by (dx, dy) and returns
			// whether Stop accepts it.
			bool Slide(Vector3 dir, float dx, float dy)
			{
				Player.Pointer(960, 540, false);
				d.Start(dir);
				Player.Pointer(960 + dx, 540 + dy, false);
				return d.Stop();
			}

			// The needed length lies between 90 and 100 px horizontally and between 50 and 60 px
			// vertically. A 200 px move across the wanted direction fails. A sideways offset of
			// either sign is tolerated, but a move opposite to dir fails.
			Assert.True(Slide(Vector3.right, 100, 20));
			Assert.False(Slide(Vector3.right, 90, 0));
			Assert.True(Slide(Vector3.up, 0, 60));
			Assert.False(Slide(Vector3.up, 0, 50));
			Assert.False(Slide(Vector3.right, 0, 200));
			Assert.True(Slide(new Vector3(-1, 0, 0), -100, -10));
			Assert.True(Slide(new Vector3(-1, 0, 0), -100, 10));
			Assert.False(Slide(new Vector3(-1, 0, 0), 100, 0));
		}
	}
}
