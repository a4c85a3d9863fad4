namespace Talmenix.Uno
{
	using System;
	using System.Collections;
	using UnityEngine;

	/// <summary>
	/// Pooled host that steps one IEnumerator and records whether it is still running.
	/// </summary>
	public class EasyCoroutineScript : MonoBehaviour
	{
		//used to track the ids for coroutines.
		static uint lastID;

		public object thisObject;
		public IEnumerator targetCoroutine;

		[UnityEngine.SerializeField]
		private bool isRunning;
		public bool IsRunning
		{
			get { return isRunning; }
		}

		public uint ID { get; private set; }

		void Awake()
		{
			// Awake gives the first ID; Enable gives a new one each time the pool hands the script
			// out again.
			ID = ++lastID;
		}


		public void Run()
		{
			StartCoroutine(RunCoroutine());
		}

		IEnumerator RunCoroutine()
		{
			while (true)
			{
				if (targetCoroutine == null)
				{
					isRunning = false;
					yield break;
				}

				// The target is stepped by hand because C# forbids a yield inside try/catch; this
				// way an exception is logged and ends only this coroutine.
				try
				{
					isRunning = targetCoroutine.MoveNext();
				}
				catch (Exception exception)
				{
					Debug.LogException(exception);
					isRunning = false;
				}

				if (isRunning)
				{
					yield return targetCoroutine.Current;
				}
				else
				{
					yield break;
				}
			}
		}

		public void Disable()
		{
			// Ends the stepping loop and drops references, so a pooled script holds neither owner
			// nor enumerator.
			StopAllCoroutines();
			enabled = false;
			thisObject = null;
			targetCoroutine = null;
		}

		public void Enable()
		{
			// A script taken again from the pool runs under a new id, so the old one stops nothing.
			ID = ++lastID;
			enabled = true;
		}
	}
}
