// Stand-in for Unity's event system and physics (UnityEngine.EventSystems, UnityEngine): UI and collider raycasts, pointer press and click, cameras.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Unity's enum has many more triggers; this stub has only these two, with the numbers Unity
	/// gives them.
	/// </summary>
	public enum EventTriggerType { PointerDown = 2, PointerClick = 4 }

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public GameObject pointerPress { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}

	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
	{
		public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers { get; set; } = new List<Entry>();

		void Execute(EventTriggerType id, BaseEventData data)
		{
			foreach (var e in triggers.ToArray())
			{
				if (e.eventID == id && e.callback != null) e.callback.Invoke(data);
			}
		}

		public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
	}

	/// <summary>
	/// Raycasts the UI graphics of screen-overlay canvases (topmost first) and then the colliders
	/// under the pointer (nearest first), as a graphic and a physics raycaster do; feeds the mouse
	/// press and click from Input to the topmost handler.
	/// </summary>
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		public int pixelDragThreshold { get; set; } = 10;
		PointerEventData press;

		void OnEnable() { current = this; }
		void OnDestroy() { if (current == this) current = null; }

		/// <summary>
		/// Places a RectTransform from its anchors and offsets alone, with the root filling the
		/// screen; unlike Unity, scale, rotation and canvas scaling are ignored.
		/// </summary>
		static Rect ScreenRect(RectTransform rt)
		{
			var p = rt.parent as RectTransform;
			if (p == null) return new Rect(0, 0, Screen.width, Screen.height);
			var pr = ScreenRect(p);
			var min = new Vector2(pr.x, pr.y) + Vector2.Scale(rt.anchorMin, pr.size) + rt.offsetMin;
			var max = new Vector2(pr.x, pr.y) + Vector2.Scale(rt.anchorMax, pr.size) + rt.offsetMax;
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			var ordered = GameObject.all.Where(g => g.transform.parent == null).SelectMany(g => g.transform.SelfAndDescendants()).ToList();
			var ui = ordered.Select(t => t.GetComponent<Graphic>())
				.Where(g => g != null && g.isActiveAndEnabled && g.raycastTarget && g.GetComponentInParent<Canvas>() != null
					&& ScreenRect(g.rectTransform).Contains(eventData.position))
				.Reverse();
			raycastResults.AddRange(ui.Select(g => new RaycastResult { gameObject = g.gameObject }));
			var cam = Camera.main;
			if (cam == null) return;
			// Colliders are cast from Camera.main on every layer (mask -1), while Unity's physics
			// raycaster uses its own camera and event mask.
			foreach (var hit in Physics.RaycastAll(cam.ScreenPointToRay(eventData.position), Mathf.Infinity, -1).OrderBy(h => h.distance))
			{
				raycastResults.Add(new RaycastResult { gameObject = hit.collider.gameObject });
			}
		}

		static T Handler<T>(GameObject go) where T : class
		{
			for (var t = go == null ? null : go.transform; t != null; t = t.parent)
			{
				var h = t.gameObject.GetComponents<T>().FirstOrDefault(c => !(c is Behaviour b) || b.isActiveAndEnabled);
				if (h != null) return h;
			}
			return null;
		}

		GameObject Topmost(Vector2 position)
		{
			var results = new List<RaycastResult>();
			RaycastAll(new PointerEventData(this) { position = position }, results);
			return results.Count > 0 ? results[0].gameObject : null;
		}

		void Update()
		{
			// Only the left mouse button is read, and there is no input module; in Unity an input
			// module drives press and click.
			Vector2 pos = Input.mousePosition;
			if (Input.GetMouseButtonDown(0))
			{
				var top = Topmost(pos);
				press = new PointerEventData(this) { position = pos };
				var down = Handler<IPointerDownHandler>(top);
				if (down != null) down.OnPointerDown(press);
				press.pointerPress = Handler<IPointerClickHandler>(top) is Component c ? c.gameObject : null;
			}
			else if (Input.GetMouseButtonUp(0) && press != null)
			{
				var click = Handler<IPointerClickHandler>(Topmost(pos));
				if (click is Component c && c.gameObject == press.pointerPress)
				{
					press.position = pos;
					click.OnPointerClick(press);
				}
				press = null;
			}
		}
	}
}

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	/// <summary>An orthographic camera; Camera.main is the first active one tagged MainCamera.</summary>
	public sealed class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		public static Camera main
		{
			get { return GameObject.all.Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		public Ray ScreenPointToRay(Vector3 pos)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			var rot = transform.rotation;
			var origin = transform.position + rot * new Vector3((pos.x - Screen.width / 2f) * unit, (pos.y - Screen.height / 2f) * unit, 0);
			return new Ray(origin, rot * Vector3.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// A plain Collider never reports a hit in this stub, and only BoxCollider intersects,
		/// whereas every Unity collider shape can be hit.
		/// </summary>
		internal virtual bool Intersect(Ray ray, out float distance) { distance = 0; return false; }
	}

	/// <summary>An axis-aligned box at the transform's position, scaled by its scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		internal override bool Intersect(Ray ray, out float distance)
		{
			var c = transform.position + center;
			var half = Vector3.Scale(size, transform.lossyScale) / 2f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - half.x, c.y - half.y, c.z - half.z }, hi = { c.x + half.x, c.y + half.y, c.z + half.z };
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-7f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tmin = Mathf.Max(tmin, Mathf.Min(t1, t2));
				tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
			}
			// A ray that starts inside the box hits at distance 0 here, while Unity's raycasts do
			// not detect a collider that contains the origin.
			distance = Mathf.Max(tmin, 0);
			return tmax >= tmin && tmax >= 0;
		}
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			var hits = new List<RaycastHit>();
			foreach (var col in Resources.FindObjectsOfTypeAll<Collider>())
			{
				if (!col.enabled || !col.gameObject.activeInHierarchy || ((1 << col.gameObject.layer) & layerMask) == 0) continue;
				if (col.Intersect(ray, out float dist) && dist <= maxDistance)
					hits.Add(new RaycastHit { collider = col, distance = dist });
			}
			return hits.ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
		{
			var hits = RaycastAll(ray, maxDistance, layerMask).OrderBy(h => h.distance).ToArray();
			hitInfo = hits.FirstOrDefault();
			return hits.Length > 0;
		}
	}
}
