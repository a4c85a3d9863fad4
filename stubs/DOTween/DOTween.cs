// Stand-in for DOTween (DG.Tweening): only the members the project calls, DOScale/DOKill/OnComplete.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Scales one transform from its scale at creation to the end scale over the duration (OutQuad
	/// ease, DOTween's default), as the player's frames pass.
	/// </summary>
	public class Tweener
	{
		internal readonly Transform target;
		readonly Vector3 from;
		readonly Vector3 to;
		readonly float duration;
		float elapsed;
		TweenCallback onComplete;

		internal Tweener(Transform target, Vector3 to, float duration)
		{
			this.target = target;
			from = target.localScale;
			this.to = to;
			this.duration = duration;
		}

		/// <summary>
		/// Called once when the tween reaches its end; never when it is killed.
		/// </summary>
		public Tweener OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		/// <summary>
		/// Moves the scale on by dt; true once it has reached the end scale.
		/// </summary>
		internal bool Advance(float dt)
		{
			elapsed += dt;
			float p = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
			target.localScale = Vector3.Lerp(from, to, p * (2 - p));
			return p >= 1;
		}

		internal void Complete()
		{
			if (onComplete != null) onComplete();
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			Tweener tween = new Tweener(target, Vector3.one * endValue, duration);
			DOTweenRunner.Add(tween);
			return tween;
		}

		/// <summary>
		/// Stops the target's tweens where they are, without completing them; returns how many.
		/// </summary>
		public static int DOKill(this Component target)
		{
			return DOTweenRunner.tweens.RemoveAll(t => t.target == target);
		}
	}

	/// <summary>
	/// Hidden "[DOTween]" object whose Update advances the live tweens by Time.deltaTime each frame;
	/// made again if the player destroyed it.
	/// </summary>
	class DOTweenRunner : MonoBehaviour
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();
		static DOTweenRunner instance;

		internal static void Add(Tweener tween)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				instance = go.AddComponent<DOTweenRunner>();
			}
			tweens.Add(tween);
		}

		void Update()
		{
			// A callback may kill or start tweens, so this walks a copy and skips the killed ones.
			foreach (Tweener t in tweens.ToArray())
			{
				if (!tweens.Contains(t)) continue;
				if (t.target == null)
				{
					tweens.Remove(t);
				}
				else if (t.Advance(Time.deltaTime))
				{
					tweens.Remove(t);
					t.Complete();
				}
			}
		}
	}
}
