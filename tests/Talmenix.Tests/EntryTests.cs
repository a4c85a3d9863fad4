/*
 * Tests BasicEntry's answers for platform, identifier, orientation, pad size and reachability
 * under changing player settings. It also tests the two singleton bases: LazyMonoSingleton creates
 * its own GameObject on first Ins, and MonoSingleton follows the last awakened instance. LazyThing
 * and EagerThing record their lifecycle hooks so the tests can check order and counts.
 */
using System.Collections.Generic;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	public class LazyThing : LazyMonoSingleton<LazyThing>
	{
		public int Awakes;
		protected override void OnAwake() { Awakes++; }
	}

	public class EagerThing : MonoSingleton<EagerThing>
	{
		/// <summary>
		/// The list is static so it outlives the destroyed instances. The test clears it first.
		/// </summary>
		public static readonly List<string> Calls = new List<string>();
		protected override void OnAwake() { Calls.Add("awake " + name); }
		protected override void OnDestroying() { Calls.Add("destroying " + name); }
	}

	public class EntryTests : PlayerTest
	{
		[Fact]
		public void EntryAnswersForThePlatformAndScreen()
		{
			// On the default player: neither Android nor iOS, the project identifier, landscape
			// and not pad-sized.
			var entry = BasicEntry.Ins;
			Assert.False(entry.IsAndroidPlatform() || entry.IsIOSPlatform());
			Assert.Equal("com.talmenix.game", entry.Identifier());
			Assert.False(entry.IsPortrait());
			Assert.False(entry.IsPadSize());

			Player.Platform = RuntimePlatform.Android;
			Player.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
			// 2048x1536 counts as pad-sized, while 1080x1920 counts as portrait and not pad-sized.
			Player.ScreenWidth = 2048;
			Player.ScreenHeight = 1536;
			Assert.True(entry.IsAndroidPlatform());
			Assert.False(entry.IsIOSPlatform());
			Assert.True(entry.IsPadSize());
			Assert.Equal(NetworkReachability.ReachableViaCarrierDataNetwork, entry.InternetReachability());
			Player.ScreenWidth = 1080;
			Player.ScreenHeight = 1920;
			Assert.True(entry.IsPortrait());
			Assert.False(entry.IsPadSize());
			Player.Platform = RuntimePlatform.IPhonePlayer;
			Assert.True(entry.IsIOSPlatform());

			// In the editor, iOS and portrait read false and the identifier is "(null)". Pad size
			// reads true even with the portrait phone screen still set.
			Player.IsEditor = true;
			Assert.False(entry.IsIOSPlatform() || entry.IsPortrait());
			Assert.Equal("(null)", entry.Identifier());
			Assert.True(entry.IsPadSize());
		}

		[Fact]
		public void LazySingletonCreatesItsObjectOnce()
		{
			var first = LazyThing.Ins;
			Assert.Same(first, LazyThing.Ins);
			// The object is named after the type with "(LazyMonoSingleton)" appended. It awakes
			// once, and only one instance exists.
			Assert.Equal("LazyThing(LazyMonoSingleton)", first.gameObject.name);
			Assert.Equal(1, first.Awakes);
			Assert.Single(Resources.FindObjectsOfTypeAll<LazyThing>());

			Object.Destroy(first.gameObject);
			// After its object is destroyed, the next Ins creates a new instance.
			Assert.NotSame(first, LazyThing.Ins);
		}

		[Fact]
		public void SingletonFollowsTheLastAwakeUntilItIsDestroyed()
		{
			EagerThing.Calls.Clear();
			Assert.Null(EagerThing.Ins);
			var a = new GameObject("a").AddComponent<EagerThing>();
			Assert.Same(a, EagerThing.Ins);
			var b = new GameObject("b").AddComponent<EagerThing>();
			Assert.Same(b, EagerThing.Ins);

			// Destroying an instance that is not current leaves Ins alone. Destroying the current
			// one sets it to null and does not fall back to an earlier instance.
			Object.Destroy(a.gameObject);
			Assert.Same(b, EagerThing.Ins);
			Object.Destroy(b.gameObject);
			Assert.Null(EagerThing.Ins);
			Assert.Equal(new[] { "awake a", "awake b", "destroying a", "destroying b" }, EagerThing.Calls);
		}
	}
}
