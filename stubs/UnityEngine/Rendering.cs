// Stand-in for Unity's rendering, animation, particles and IMGUI (UnityEngine): plain objects that keep what they are given; nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }
	public enum RenderTextureFormat { ARGB32 = 0 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipChain = true)
		{
			this.width = width;
			this.height = height;
		}
		/// <summary>
		/// Unity copies pixels from the active render target into the texture here; this stub's
		/// body is empty, so nothing is read and the texture's contents never change.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}
		public bool Create() { return true; }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { }
		public Texture mainTexture { get; set; }
		public bool SetPass(int pass) { return true; }
	}

	public static class GL
	{
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void TexCoord2(float x, float y) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Graphics
	{
		public static void SetRenderTarget(RenderTexture rt) { }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		/// <summary>Joins the meshes' vertices.</summary>
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
		{
			// Unity builds the combined mesh from each instance's mesh, moved by its transform and
			// kept in submeshes as asked; this stub only joins the vertex arrays in order,
			// skipping null meshes and ignoring both flags.
			vertices = combine.Where(c => c.mesh != null).SelectMany(c => c.mesh.vertices).ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material[] sharedMaterials { get; set; } = new Material[0];
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material material { get { return sharedMaterials.FirstOrDefault(); } set { sharedMaterials = new[] { value }; } }
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
	}

	/// <summary>Keeps the state and parameters it is given.</summary>
	public class Animator : Behaviour
	{
		internal readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		internal int stateHash;
		internal float stateTime;
		internal int layer;

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}

		void Enter(int hash, int l, float t) { stateHash = hash; layer = l; stateTime = t; }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0) { Enter(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0) { Enter(stateNameHash, layer, normalizedTime); }
		public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = 0) { Enter(StringToHash(stateName), layer, fixedTime); }
		public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = 0) { Enter(stateNameHash, layer, fixedTime); }
		/// <summary>
		/// Unity blends into the new state over transitionDuration; this stub ignores the duration
		/// and switches state at once, just as Play does.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0) { Enter(StringToHash(stateName), layer, normalizedTime); }
		public void CrossFade(int stateNameHash, float transitionDuration, int layer = -1, float normalizedTime = 0) { Enter(stateNameHash, layer, normalizedTime); }
		public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0) { Enter(StringToHash(stateName), layer, fixedTime); }
		public void CrossFadeInFixedTime(int stateNameHash, float transitionDuration, int layer = -1, float fixedTime = 0) { Enter(stateNameHash, layer, fixedTime); }
		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { parameters[id] = value; }
		public void SetFloat(string name, float value) { parameters[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { parameters[id] = value; }
		public void SetInteger(string name, int value) { parameters[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { parameters[id] = value; }
		/// <summary>
		/// In Unity a trigger is cleared once a transition uses it; in this stub it stays true
		/// until ResetTrigger is called.
		/// </summary>
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
		public void SetTrigger(int id) { parameters[id] = true; }
		public void ResetTrigger(string name) { parameters[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { parameters[id] = false; }
		public bool GetBool(string name) { return parameters.TryGetValue(StringToHash(name), out var v) && (bool)v; }
	}

	/// <summary>Plays, stops, and stays alive while playing.</summary>
	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true) { isPlaying = true; }
		public void Stop(bool withChildren = true) { isPlaying = false; }
		/// <summary>
		/// Unity's IsAlive stays true after Stop while emitted particles are still alive; this stub
		/// has no particles, so it is false as soon as Stop is called.
		/// </summary>
		public bool IsAlive(bool withChildren = true) { return isPlaying; }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}
