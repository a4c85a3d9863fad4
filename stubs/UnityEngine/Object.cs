// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool dontDestroyOnLoad;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Destroys at once: OnDestroy runs and the object compares equal to null from then on.</summary>
		public static void Destroy(Object obj)
		{
			// Unity delays Destroy until after the current frame's update; here OnDestroy runs and
			// the object is removed inside this call.
			if (IsNull(obj)) return;
			if (obj is GameObject go) go.DestroyGameObject();
			else if (obj is Component c) c.DestroyComponent();
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			// For a child, this stub flags its root, so the whole hierarchy is kept; Unity accepts
			// only root objects and warns for any other.
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			all.Add(this);
			AddComponent(typeof(Transform));
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			// Deactivating only stops coroutines; Unity also sends OnDisable, which this stub
			// never sends.
			foreach (var go in transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray())
			{
				foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					if (value && go.activeInHierarchy) mb.Activate();
					else if (!value) mb.StopAllCoroutines();
				}
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (var req in new[] { rc.m_Type0, rc.m_Type1 })
				{
					if (req != null && GetComponent(req) == null) AddComponent(req);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			if (c is Transform t)
			{
				var old = transform;
				if (old != null)
				{
					t.CopyFrom(old);
					components.Remove(old);
					old.destroyed = true;
				}
				transform = t;
				components.Insert(0, c);
				return c;
			}
			components.Add(c);
			// Unity's serializer fills a script's serialized events before Awake.
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.FieldType == typeof(Events.UnityEvent) && f.GetValue(c) == null)
					f.SetValue(c, new Events.UnityEvent());
			}
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Activate();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		internal void DestroyGameObject()
		{
			if (destroyed) return;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyGameObject();
			foreach (var c in components.ToArray()) c.DestroyComponent();
			destroyed = true;
			if (transform.parent != null) transform.parent.children.Remove(transform);
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return transform.GetComponentInParent<T>(); }

		/// <summary>Engine work done once a frame (audio playback, particles); scripts use Update.</summary>
		internal virtual void EngineUpdate(float deltaTime) { }

		internal virtual void DestroyComponent()
		{
			if (destroyed) return;
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		/// <summary>
		/// Setting enabled only stores the flag; in Unity, switching it on an active object sends
		/// OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get { return _enabled; } set { _enabled = value; } }
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<KeyValuePair<float, string>> invokes = new List<KeyValuePair<float, string>>();

		/// <summary>Runs the message of that name declared on the most derived type, public or not.</summary>
		internal bool SendMessageByName(string method)
		{
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { m.Invoke(this, null); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				return true;
			}
			return false;
		}

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				SendMessageByName("Awake");
			}
			if (!destroyed && enabled) SendMessageByName("OnEnable");
		}

		internal override void DestroyComponent()
		{
			if (destroyed) return;
			StopAllCoroutines();
			if (awoken) SendMessageByName("OnDestroy");
			base.DestroyComponent();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The coroutine starts even on an inactive object; Unity refuses to start one there
			// and logs an error.
			var co = new Coroutine(routine);
			coroutines.Add(co);
			co.Step();
			if (co.done) coroutines.Remove(co);
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) return;
			routine.done = true;
			coroutines.Remove(routine);
		}

		public void StopAllCoroutines()
		{
			foreach (var co in coroutines) co.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<float, string>(Time.time + time, methodName)); }

		/// <summary>Coroutines and Invoke calls that are due run after Update, as in Unity.</summary>
		internal void StepCoroutinesAndInvokes()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (destroyed || !gameObject.activeInHierarchy) return;
				if (!co.done) co.Step();
				if (co.done) coroutines.Remove(co);
			}
			foreach (var inv in invokes.Where(i => i.Key <= Time.time).ToArray())
			{
				invokes.Remove(inv);
				if (!destroyed) SendMessageByName(inv.Value);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	/// <summary>A running coroutine: a stack of nested IEnumerators and what the top one waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		float waitUntil;
		internal bool done;

		internal Coroutine(IEnumerator routine)
		{
			stack.Push(routine);
		}

		bool Waiting()
		{
			if (waitingFor is WaitForSeconds) return Time.time < waitUntil;
			if (waitingFor is CustomYieldInstruction cy) return cy.keepWaiting;
			if (waitingFor is Coroutine co) return !co.done;
			return false;
		}

		internal void Step()
		{
			if (waitingFor != null && Waiting()) return;
			waitingFor = null;
			while (stack.Count > 0)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
				if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
				waitingFor = y;
				if (y is CustomYieldInstruction && !Waiting()) { waitingFor = null; continue; }
				return;
			}
			done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Unity's attribute has a third type field, m_Type2, and a three-type constructor; this
		/// stub holds at most two types.
		/// </summary>
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The tooltip text is dropped; Unity keeps it in the attribute's tooltip field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
}
