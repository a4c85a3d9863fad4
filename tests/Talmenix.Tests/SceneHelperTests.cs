/*
 * Drives scene helper components frame by frame. Player.Frame and Player.Frames take an optional
 * frame length in seconds, and 0.125 s steps make the delays below easy to count. Each test builds
 * its own GameObjects, sometimes setting fields while the object is inactive so the component
 * starts with them. Private state is read by reflection where no accessor exists.
 */
using System.Linq;
using System.Reflection;
using DragonBones;
using Talmenix;
using Talmenix.Uno;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J16: scene helpers on GameObjects as frames pass.</summary>
	public class SceneHelperTests : PlayerTest
	{
		[Fact]
		public void AnimationLockKeepsTheLockedPose()
		{
			// Only position is locked. The position held at the first frame is restored on the
			// next, while the 90° rotation is left as set.
			var go = new GameObject("hero");
			go.transform.position = new Vector3(1, 2, 3);
			var lockIt = go.AddComponent<AnimationLock>();
			lockIt.LockPosition = true;
			Player.Frame();
			go.transform.position = new Vector3(9, 9, 9);
			go.transform.rotation = Quaternion.Euler(0, 90, 0);
			Player.Frame();
			Assert.Equal(new Vector3(1, 2, 3), go.transform.position);
			Assert.Equal(90, go.transform.eulerAngles.y, 3);

			// LockRotation is turned on with no frame after the 90° turn was seen, so 90° is what
			// it keeps. Resetting to identity is undone on the next frame.
			lockIt.LockRotation = true;
			go.transform.rotation = Quaternion.identity;
			Player.Frame();
			Assert.Equal(90, go.transform.eulerAngles.y, 3);
		}

		[Fact]
		public void ReminderShowsAfterItsDelaysAndHides()
		{
			var holder = new GameObject("holder");
			var target = new GameObject("hand");
			// The holder is inactive while targetObj and the delays are set, so the component has
			// them when it starts; on activation the target is hidden.
			holder.SetActive(false);
			var reminder = holder.AddComponent<Reminder>();
			reminder.targetObj = target;
			reminder.InitDelay = 1;
			reminder.ActivateDelay = 2;
			holder.SetActive(true);
			Assert.False(target.activeSelf);

			reminder.StartReminder();
			// Eight frames of 0.125 s make 1 s, which still leaves it hidden; the ninth frame
			// (1.125 s) shows it, following InitDelay 1.
			Player.Frames(8, 0.125f);
			Assert.False(target.activeSelf);
			Player.Frame(0.125f);
			Assert.True(target.activeSelf);
			reminder.Suppress();
			Assert.False(target.activeSelf);
			// After Suppress, 15 frames (1.875 s) keep it hidden and the 16th (2 s) shows it,
			// following ActivateDelay 2.
			Player.Frames(15, 0.125f);
			Assert.False(target.activeSelf);
			Player.Frame(0.125f);
			Assert.True(target.activeSelf);
			reminder.StopReminder();
			// After StopReminder, 40 frames (5 s) never show it again.
			Player.Frames(40, 0.125f);
			Assert.False(target.activeSelf);
		}

		[Fact]
		public void ParticlesPlayAndHideScreenDebugKeepsLines()
		{
			var fx = new GameObject("fx", typeof(ParticleSystem));
			var smart = fx.AddComponent<SmartParticleFx>();
			fx.SetActive(false);
			// Play activates the inactive object and starts the particle system within the call.
			smart.Play();
			Assert.True(fx.activeSelf && fx.GetComponent<ParticleSystem>().isPlaying);
			Player.Frame();
			Assert.True(fx.activeSelf);
			// After Hide, one frame is enough for the object to be inactive and the system
			// stopped.
			smart.Hide();
			Player.Frame();
			Assert.False(fx.activeSelf || fx.GetComponent<ParticleSystem>().isPlaying);

			Player.IsDebugBuild = true;
			// With a maximum of 2, only the last two of four messages stay in the private
			// _debugString, each followed by a newline; each message also reaches the Unity log.
			ScreenDebug.SetMaximumMessageCount(2);
			foreach (var s in new[] { "a", "b", "c", "d" }) ScreenDebug.Log(s);
			var shown = typeof(ScreenDebug).GetField("_debugString", BindingFlags.NonPublic | BindingFlags.Instance);
			Assert.Equal("c\nd\n", shown.GetValue(ScreenDebug.Ins));
			Assert.Contains("Log: d", Player.Logs);
		}

		[Fact]
		public void BoundaryClampsToTwoToOneOnAWideScreen()
		{
			// Going by the 960, 540 centre used elsewhere, the screen is 1080 high. At 2400 wide
			// the area is clamped to 2160, twice the height, and anchored at the horizontal
			// middle.
			Player.ScreenWidth = 2400;
			var canvas = new GameObject("canvas", typeof(Canvas));
			var area = new GameObject("area");
			area.transform.SetParent(canvas.transform);
			var rt = area.AddComponent<UIScreenBoundary>().GetRectTransform();
			Player.Frame();
			Assert.Equal(new Vector2(2160, 0), rt.sizeDelta);
			Assert.Equal(new Vector2(0.5f, 0), rt.anchorMin);
			Assert.Equal(2160, rt.rect.width);

			// At 1920 wide, under 2:1, the area stretches over its full anchors with no size
			// offset.
			Player.ScreenWidth = 1920;
			Player.Frame();
			Assert.Equal(Vector2.zero, rt.sizeDelta);
			Assert.Equal(Vector2.one, rt.anchorMax);
		}

		[Fact]
		public void AnimatorsClothResizeAndDragonBonesDisplay()
		{
			var anims = new[] { new GameObject("a").AddComponent<Animator>(), new GameObject("b").AddComponent<Animator>() };
			// These array extensions apply each call to every Animator. The trigger then reads as
			// a set bool, and Play records the state hash on layer 0.
			anims.SetBool("run", true);
			anims.SetTrigger("jump");
			anims.Play("idle");
			Assert.All(anims, a => Assert.True(a.GetBool("run") && a.GetBool("jump") && a.stateHash == Animator.StringToHash("idle") && a.layer == 0));

			var body = new GameObject("body");
			var arm = new GameObject("arm");
			new GameObject("hip").transform.SetParent(body.transform);
			arm.transform.SetParent(body.transform);
			var shirt = new GameObject("shirt");
			var skin = shirt.AddComponent<SkinnedMeshRenderer>();
			skin.sharedMesh = new Mesh { vertices = new Vector3[3] };
			skin.bones = new[] { new GameObject("arm").transform, new GameObject("tail").transform };
			skin.sharedMaterials = new[] { new Material(null) };
			// ChangeCloth puts a SkinnedMeshRenderer on body with the shirt's mesh, named after
			// the shirt, and its materials. Bones are mapped by name to body's children, so "arm"
			// becomes body's arm, while "tail", which has no match, is kept as it was.
			TransformUtil.ChangeCloth(body.transform, shirt.transform);
			var worn = body.GetComponent<SkinnedMeshRenderer>();
			Assert.Equal(3, worn.sharedMesh.vertices.Length);
			Assert.Equal("shirt", worn.sharedMesh.name);
			Assert.Equal(new[] { arm.transform, skin.bones[1] }, worn.bones);
			Assert.Same(skin.sharedMaterials[0], worn.materials.Single());

			// A 1024x512 texture comes back at exactly the requested 256x128.
			var small = ImageResizeHD.Process(new Texture2D(1024, 512), 256, 128);
			Assert.Equal((256, 128), (small.width, small.height));

			var display = new GameObject("armature").AddComponent<UnityUGUIDisplay>();
			display.sharedMesh = new Mesh();
			display.material.mainTexture = small;
			// After a frame the display has pushed sharedMesh to its canvasRenderer. mainTexture
			// follows the material's texture until texture is set, after which texture wins.
			Player.Frame();
			Assert.Same(display.sharedMesh, display.canvasRenderer.mesh);
			Assert.Same(small, display.mainTexture);
			display.texture = new Texture2D(8, 8);
			Assert.Same(display.texture, display.mainTexture);
		}
	}
}
