/*
 * Keeps reusable objects in a FIFO queue. Get hands out a queued object, or a freshly made one
 * when the queue is empty. Set puts an object back, or disposes it when the pool is full. The base
 * pool works on any type through instantiate and dispose delegates. The GameObject subclass also
 * toggles activity and parents idle objects under a container, and the MonoBehaviour subclass
 * makes components on one shared GameObject. Only idle objects are tracked, so an object handed
 * out belongs to the caller until Set is called.
 */
namespace Talmenix.Uno
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class GameObjectPool : ObjectPool<GameObject>
	{
		private string _name;
		private GameObject _containerObj;

		public GameObjectPool(bool crossScenePool, string name = null, int capacity = 20, int maxCapacity = 500)
			: base(capacity, maxCapacity)
		{
			_name = name;
			instantiateFn = CreateGameObject;
			disposeFn = DestroyGameObject;

			CrossScenePool = crossScenePool;
		}

		public bool CrossScenePool { get; private set; }

		private GameObject GetContainer()
		{
			if (_containerObj == null)
			{
				// A container exists only in the editor or for a cross-scene pool; otherwise idle
				// objects are left at the scene root.
				if (Application.isEditor || CrossScenePool)
				{
					_containerObj = new GameObject(_name ?? "[GameObjectPool]");
					// Presizes the hierarchy storage for the pool's initial capacity of children.
					_containerObj.transform.hierarchyCapacity = this.Capacity;

					if (CrossScenePool)
					{
						GameObject.DontDestroyOnLoad(_containerObj);
					}
				}
			}
			return _containerObj;
		}

		protected virtual GameObject CreateGameObject()
		{
			return new GameObject();
		}

		protected virtual void DestroyGameObject(GameObject gameObject)
		{
			GameObject.Destroy(gameObject);
		}

		public override bool Set(GameObject poolable)
		{
			bool r = base.Set(poolable);
			if (r)
			{
				// Only objects actually kept are deactivated and reparented; rejected ones were
				// already disposed by the base.
				poolable.SetActive(false);
				if (GetContainer() != null)
				{
					poolable.transform.SetParent(_containerObj.transform);
				}
				else
				{
					poolable.transform.SetParent(null);
				}
			}
			return r;
		}

		public override GameObject Get()
		{
			var go = base.Get();
			go.SetActive(true);
			if (GetContainer() != null)
			{
				// Detaches from the container while keeping the world position.
				go.transform.SetParent(null, true);
			}
			return go;
		}

		/// <summary>
		/// 在使用不是new出来的GameObject时需要传入该参数，否则开启和关闭无法处理
		/// </summary>
		/// <param name="obj"></param>
		public void SetContainer(GameObject obj)
		{
			// Ignored outside the editor unless the pool is cross-scene, matching the rule in
			// GetContainer.
			if (Application.isEditor || CrossScenePool)
			{
				_containerObj = obj;
			}
		}
	}

	public class MonoBehaviourPool<T> : ObjectPool<T> where T : MonoBehaviour
	{
		private GameObject _container;

		public MonoBehaviourPool(GameObject container, Action<T> inPoolFn = null, Action<T> outPoolFn = null, int cap = 20, int maxCap = 50)
		: base(cap, maxCap)
		{
			_container = container;
			disposeFn = m => GameObject.Destroy(m);
			// New instances are added as components on the one container object, and disposal
			// destroys only the component.
			instantiateFn = () => _container.AddComponent<T>();
			this.inPoolFn = inPoolFn;
			this.outPoolFn = outPoolFn;
		}
	}

	/// <summary>
	/// 对象池实现
	/// </summary>
	public class ObjectPool<T> : IObjectPool<T>
	{
		protected Queue<T> pool;
		bool disposed = false;

		protected Func<T> instantiateFn;
		protected Action<T> disposeFn;

		public Action<T> inPoolFn;

		public Action<T> outPoolFn;

		public ObjectPool(int capacity = 20, int maxCapacity = 500)
		{
			pool = new Queue<T>();
			AutoExpand = true;
			Capacity = capacity;
			MaxCapacity = maxCapacity;
		}

		/// <summary>
		/// Whether we can expand a Pool size as necessary (default = true) or discard objects passed to a Release call that exceed initial capacity
		/// </summary>
		public bool AutoExpand { get; set; }

		/// <summary>
		/// The initial capacity of the Pool, useful for estimating the number of requested concurrent instances that may save memory
		/// </summary>
		public int Capacity { get; private set; }

		/// <summary>
		/// The maximum capacity of the Pool to PREVENT expanding indefinitely due to bad coding (default = 500)
		/// </summary>
		public int MaxCapacity { get; private set; }

		public virtual bool Set(T poolable)
		{
			if (disposed)
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}

			// With AutoExpand off the queue is capped at Capacity; otherwise MaxCapacity is the
			// hard limit, 500 by default.
			if (pool.Count >= Capacity && AutoExpand == false)
			{
				disposeFn(poolable);
				return false;
			}

			if (pool.Count >= MaxCapacity)
			{
				Debug.LogError("缓存池溢出!请检查缓存操作是否正确!");
				disposeFn(poolable);
				return false;
			}

			if (inPoolFn != null)
			{
				// Runs before enqueueing, so an object is already in its idle state when it is
				// queued.
				inPoolFn(poolable);
			}
			pool.Enqueue(poolable);

			return true;
		}

		public virtual T Get()
		{
			if (disposed)
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}

			if (pool.Count <= 0)
			{
				// A freshly made object skips outPoolFn; with no factory set, default(T) is
				// returned.
				if (instantiateFn != null)
					return instantiateFn();
			}
			else
			{
				var t = pool.Dequeue();
				if (outPoolFn != null)
				{
					outPoolFn(t);
				}
				return t;

			}
			return default(T);
		}

		public virtual void Purge()
		{
			if (disposed)
			{
				throw new ObjectDisposedException(this.GetType().FullName);
			}

			ClearPool();
			// Unlike Dispose, this leaves the pool usable with an empty queue.
			pool = new Queue<T>();
		}

		public void DisposeObject(T t)
		{
			disposeFn(t);
		}

		public void Dispose()
		{
			ClearPool();
			pool = null;
			disposed = true;
		}

		private void ClearPool()
		{
			if (disposeFn != null)
			{
				while (pool.Count > 0)
				{
					disposeFn(pool.Dequeue());
				}
			}
		}
	}
}
