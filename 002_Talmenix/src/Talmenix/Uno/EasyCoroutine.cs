namespace Talmenix.Uno
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Runs coroutines on pooled EasyCoroutineScript components, each tied to an owner object; a
	/// coroutine is dropped once it finishes or its owner is null or destroyed.
	/// </summary>
	public class EasyCoroutine : LazyMonoSingleton<EasyCoroutine>
	{
		/// <summary>
		/// Our pool class that stores the coroutines until needed.
		/// </summary>
		private MonoBehaviourPool<EasyCoroutineScript> _pool;

		/// <summary>
		/// List maintained of running Coroutines
		/// </summary>
		private List<EasyCoroutineScript> _items = new List<EasyCoroutineScript>();

		protected override void OnAwake()
		{
			// Returned scripts are disabled and cleared; reused ones are re-enabled with a new ID.
			// At most 20 idle scripts are kept, and extras are destroyed.
			_pool = new MonoBehaviourPool<EasyCoroutineScript>(this.gameObject,
									   s => { s.Disable(); },
									   s => { s.Enable(); },
									   10, 20);

			this.gameObject.name = "[EasyCoroutine]";
			// Kept across scene loads so running coroutines survive a scene change.
			Object.DontDestroyOnLoad(this.gameObject);
		}

		/// <summary>
		/// Starts the coroutine.
		/// </summary>
		/// <param name="thisObj">我的CoroutineHolder对象</param>
		/// <param name="coroutine">要开启的协程</param>
		public uint StartCoroutine(object thisObj, IEnumerator coroutine)
		{
			// Real IDs start at 1, so the 0 returned here names no coroutine.
			if (thisObj == null)
			{
				Debug.LogError("thisObj不能为空");
				return 0; 
			}

			var co = _pool.Get();
			co.targetCoroutine = coroutine;
			co.thisObject = thisObj;
			// Unity runs the first step inside Run, so a coroutine can already be finished when
			// added; the next Update returns it to the pool.
			co.Run();

			_items.Add(co);
			return co.ID;
		}

		/// <summary>
		/// Stops the desired coroutine via object
		/// </summary>
		/// <param name="thisObject">the object that is connected to the coroutine</param>
		public void StopCoroutine(object thisObject)
		{
			// Walks backwards so RemoveAt does not shift entries still to be checked; every
			// coroutine of this owner is stopped, not just the first.
			var idx = _items.Count;
			while (idx-- > 0)
			{
				if (_items[idx].thisObject == thisObject)
				{
					var co = _items[idx];
					_items.RemoveAt(idx);
					_pool.Set(co);
				}
			}
		}

		/// <summary>
		/// Stops the desired coroutine based on ID
		/// </summary>
		/// <param name="id">Identification number of the coroutine</param>
		public void StopCoroutine(uint id)
		{
			var idx = _items.Count;
			while (idx-- > 0)
			{
				// IDs are unique among live scripts, but all entries are still checked.
				if (_items[idx].ID == id)
				{
					var co = _items[idx];
					_items.RemoveAt(idx);
					_pool.Set(co);
				}
			}
		}

		/// <summary>
		/// Updates the coroutines.
		/// </summary>
		public void Update()
		{
			// Since Unity uses nulls occasionally in place of the actual null object, we can see if the object is of type Unity.Object,
			// and then see if its equal to null to determine if it has been destroyed in unity.

			var idx = _items.Count;
			while (idx-- > 0)
			{
				if (_items[idx].thisObject == null || ((_items[idx].thisObject is Object) && (_items[idx].thisObject as Object) == null))
				{
					var co = _items[idx];
					_items.RemoveAt(idx);
					_pool.Set(co);
					continue;
				}

				if (_items[idx].IsRunning == false)
				{
					var co = _items[idx];
					_items.RemoveAt(idx);
					_pool.Set(co);
				}
			}
		}
	}
}
