// Stand-in for Unity's Transform and RectTransform (UnityEngine): hierarchy, pose, and UI rects computed from the parent's.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		/// <summary>
		/// Unity uses this capacity to reserve room for the hierarchy's data; this stub only stores
		/// the value.
		/// </summary>
		public int hierarchyCapacity { get; set; }

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				var s = _parent.lossyScale;
				var v = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
			}
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			var pos = position;
			var rot = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}

		internal virtual void CopyFrom(Transform other)
		{
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			localScale = other.localScale;
			_parent = other._parent;
			if (_parent != null) _parent.children[_parent.children.IndexOf(other)] = this;
			children.AddRange(other.children);
			foreach (var c in children) c._parent = this;
		}

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (var c in children.ToArray())
				foreach (var d in c.SelfAndDescendants()) yield return d;
		}

		public new T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}

		public new T GetComponentInParent<T>()
		{
			// Unity's GetComponentInParent skips inactive objects by default; this loop checks
			// every object up to the root, active or not.
			for (var t = this; t != null; t = t._parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchoredPosition { get; set; }
		Vector2 _sizeDelta = new Vector2(100, 100);

		bool IsRootCanvas { get { return _parent == null && gameObject.GetComponent<Canvas>() != null; } }

		/// <summary>A root canvas covers the screen.</summary>
		public Vector2 sizeDelta
		{
			get { return IsRootCanvas ? new Vector2(Screen.width, Screen.height) : _sizeDelta; }
			set { _sizeDelta = value; }
		}

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set
			{
				var offset = value - offsetMin;
				sizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - pivot);
			}
		}

		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set
			{
				var offset = value - offsetMax;
				sizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, pivot);
			}
		}

		public Rect rect
		{
			get
			{
				var size = sizeDelta;
				var prt = _parent as RectTransform;
				if (!IsRootCanvas && prt != null) size += Vector2.Scale(anchorMax - anchorMin, prt.rect.size);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
