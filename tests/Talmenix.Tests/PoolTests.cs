/*
 * Checks pool behaviour as seen from the objects themselves. Returned objects are deactivated or
 * disabled and reactivated on Get, and a cross-scene pool's objects survive a scene load. Capacity
 * limits, overflow destruction, Purge and Dispose are checked on a MonoBehaviourPool of components
 * on one holder.
 */
using System;
using Talmenix.Uno;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Talmenix.Tests
{
	/// <summary>J8: ObjectPool's rules through GameObjectPool and MonoBehaviourPool.</summary>
	public class PoolTests : PlayerTest
	{
		public class Token : MonoBehaviour { }

		[Fact]
		public void CrossScenePoolKeepsItsObjectsAcrossScenes()
		{
			// The scene name must be added to Player's scene list before LoadScene can switch to
			// it.
			Player.Scenes.Add("Next");
			var pool = new GameObjectPool(true, "[pool]");
			GameObject a = pool.Get(), b = pool.Get();
			Assert.True(a.activeSelf);
			pool.Set(a);
			pool.Set(b);
			Assert.False(a.activeSelf);
			// A cross-scene pool parks returned objects under a holder named by its second
			// argument. Get takes the object out of it again, and the parked b still exists after
			// the load.
			Assert.Equal("[pool]", b.transform.parent.name);
			SceneManager.LoadScene("Next");
			Assert.Same(a, pool.Get());
			Assert.True(a.activeSelf);
			Assert.Null(a.transform.parent);
			Assert.True(b != null);

			// A scene-local pool deactivates returned objects but leaves their parent alone.
			var local = new GameObjectPool(false);
			var c = local.Get();
			local.Set(c);
			Assert.False(c.activeSelf);
			Assert.Null(c.transform.parent);
		}

		[Fact]
		public void CapacityMaxCapacityPurgeAndDispose()
		{
			var holder = new GameObject("holder");
			// The first callback runs on Set (it disables) and the second on Get (it enables); 1
			// and 2 bound how many objects the pool keeps.
			var pool = new MonoBehaviourPool<Token>(holder, t => t.enabled = false, t => t.enabled = true, 1, 2);
			var t = new Token[4];
			for (int i = 0; i < 4; i++) t[i] = pool.Get();
			Assert.Equal(4, holder.GetComponents<Token>().Length);

			// With AutoExpand off the pool keeps one object and destroys the next one returned.
			// With it on it keeps one more, up to 2, then destroys the overflow and logs an error.
			pool.AutoExpand = false;
			Assert.True(pool.Set(t[0]));
			Assert.False(pool.Set(t[1]));
			Assert.True(t[1] == null);
			pool.AutoExpand = true;
			Assert.True(pool.Set(t[2]));
			Assert.False(pool.Set(t[3]));
			Assert.True(t[3] == null);
			Assert.Contains("Error: 缓存池溢出!请检查缓存操作是否正确!", Player.Logs);
			Assert.False(t[0].enabled);

			Assert.Same(t[0], pool.Get());
			Assert.True(t[0].enabled);
			// Purge destroys the pooled t[2], so the next Get builds a new one.
			pool.Purge();
			Assert.True(t[2] == null);
			Assert.NotSame(t[2], pool.Get());
			pool.Dispose();
			Assert.Throws<ObjectDisposedException>(() => pool.Get());
			Assert.Throws<ObjectDisposedException>(() => pool.Set(t[0]));
		}
	}
}
