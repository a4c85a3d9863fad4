/*
 * Checks EasyCoroutine. A routine started for an owner GameObject advances per frame, honours
 * WaitForSeconds, and stops by id, by owner or when the owner is destroyed. The
 * EasyCoroutineScript running it is then disabled and reused. Steps bumps its counter slot at each
 * resume, so the counts show how far each routine got.
 */
using System.Collections;
using System.Linq;
using Talmenix.Uno;
using UnityEngine;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J5: EasyCoroutine runs a routine for its owner over frames and drops it by owner, id or the owner's end.</summary>
	public class CoroutineTests : PlayerTest
	{
		/// <summary>
		/// The first increment runs inside StartCoroutine, the second one frame later, and after a
		/// 0.5 s wait it increments every frame with no end.
		/// </summary>
		static IEnumerator Steps(int[] s, int i)
		{
			s[i]++;
			yield return null;
			s[i]++;
			yield return new WaitForSeconds(0.5f);
			while (true) { s[i]++; yield return null; }
		}

		[Fact]
		public void RoutineRunsOverFramesAndItsScriptGoesBackToThePool()
		{
			var owner = new GameObject("owner");
			var s = new int[1];
			uint id = EasyCoroutine.Ins.StartCoroutine(owner, Steps(s, 0));
			Assert.Equal(1, s[0]);
			Player.Frame();
			Assert.Equal(2, s[0]);
			// After 20 more frames the wait has not ended; after 15 more it has.
			Player.Frames(20);
			Assert.Equal(2, s[0]);
			Player.Frames(15);
			Assert.True(s[0] > 2);

			// Stopping disables the script instead of removing it. The next start re-enables that
			// same component.
			EasyCoroutine.Ins.StopCoroutine(id);
			var script = EasyCoroutine.Ins.GetComponent<EasyCoroutineScript>();
			Assert.False(script.enabled);
			var again = new int[1];
			EasyCoroutine.Ins.StartCoroutine(owner, Steps(again, 0));
			Assert.True(script.enabled);
			int stopped = s[0];
			Player.Frame();
			Assert.Equal(stopped, s[0]);
			// The new routine's count is 2: the first step ran at start and the second after the
			// frame.
			Assert.Equal(2, again[0]);
			// The pooled script runs the new routine under a new id: the old one stops nothing.
			EasyCoroutine.Ins.StopCoroutine(id);
			Assert.True(script.enabled);
			Assert.Single(EasyCoroutine.Ins.GetComponents<EasyCoroutineScript>());
		}

		[Fact]
		public void StoppedOrOrphanedRoutinesStopAndNullOwnerIsRefused()
		{
			var owners = Enumerable.Range(0, 3).Select(i => new GameObject("o" + i)).ToArray();
			var s = new int[3];
			for (int i = 0; i < owners.Length; i++) EasyCoroutine.Ins.StartCoroutine(owners[i], Steps(s, i));
			EasyCoroutine.Ins.StopCoroutine(owners[0]);
			Object.Destroy(owners[1]);
			Player.Frames(3);
			// The routine stopped by owner and the one whose owner was destroyed never got past
			// the synchronous first step. Only the third advanced, and the scripts of the other
			// two are disabled.
			Assert.Equal(new[] { 1, 1, 2 }, s);
			Assert.Equal(2, EasyCoroutine.Ins.GetComponents<EasyCoroutineScript>().Count(c => !c.enabled));

			// A null owner is refused: the returned id is 0 and an error is logged.
			Assert.Equal(0u, EasyCoroutine.Ins.StartCoroutine(null, Steps(s, 0)));
			Assert.Contains("Error: thisObj不能为空", Player.Logs);
		}
	}
}
