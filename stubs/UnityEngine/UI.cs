// Stand-in for Unity's UI (UnityEngine.UI and UnityEngine.Events): canvases, graphics, text with plain metrics, buttons, UnityEvent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[assembly: InternalsVisibleTo("Talmenix.Tests")]

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
	}
}

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
	}

	public sealed class CanvasRenderer : Component
	{
		internal Mesh mesh;
		public bool cull { get; set; }
		public void SetMesh(Mesh mesh) { this.mesh = mesh; }
	}

	public sealed class Font : Object { }

	public struct TextGenerationSettings
	{
		public Font font;
		public int fontSize;
		public Vector2 generationExtents;
		public TextAnchor textAnchor;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
	}

	/// <summary>Plain metrics: each character is half the font size wide.</summary>
	public class TextGenerator
	{
		public float GetPreferredWidth(string str, TextGenerationSettings settings)
		{
			// Font, extents, anchor and wrap settings are ignored here, and each line's width is
			// its character count times half the font size; Unity's TextGenerator measures the
			// font's glyphs instead.
			return (str ?? "").Split('\n').Max(l => l.Length) * settings.fontSize / 2f;
		}
	}
}

namespace UnityEngine.UI
{
	public enum CanvasUpdate { PreRender = 3 }

	public class VertexHelper
	{
		public void Clear() { }
	}

	public class CanvasScaler : Behaviour
	{
		public enum ScaleMode { ScaleWithScreenSize = 1 }
		public enum ScreenMatchMode { MatchWidthOrHeight }
		public ScaleMode uiScaleMode { get; set; }
		public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
		public ScreenMatchMode screenMatchMode { get; set; }
		public float matchWidthOrHeight { get; set; }
	}

	[RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
	public abstract class Graphic : MonoBehaviour
	{
		Material _material;
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>(); } }
		public virtual Material material { get { return _material ?? (_material = new Material(Shader.Find("UI/Default"))); } set { _material = value; } }
		/// <summary>
		/// Always null here; Unity's Graphic gives its material's texture, or a white texture when
		/// there is none.
		/// </summary>
		public virtual Texture mainTexture { get { return null; } }
		public virtual void SetMaterialDirty() { }
		public virtual void Rebuild(CanvasUpdate update) { }
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic { }

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
		public bool resizeTextForBestFit { get; set; }
		/// <summary>
		/// Fixed at 1 here; in Unity it follows the scale factor of the canvas the text is on.
		/// </summary>
		public float pixelsPerUnit { get { return 1f; } }
		public TextGenerator cachedTextGenerator { get; } = new TextGenerator();

		public TextGenerationSettings GetGenerationSettings(Vector2 extents)
		{
			return new TextGenerationSettings
			{
				font = font, fontSize = fontSize, generationExtents = extents, textAnchor = alignment,
				horizontalOverflow = horizontalOverflow, verticalOverflow = verticalOverflow,
			};
		}
	}

	public class Button : Behaviour, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		public bool interactable { get; set; } = true;

		/// <summary>
		/// eventData is ignored here, so any pointer button clicks; Unity's Button reacts only to
		/// the left button.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) onClick.Invoke();
		}
	}
}
