// Stand-in for the Unity player host (UnityEngine): what Unity and the device decide, and the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// The host's side: the example and the tests set what the device would decide here, then run
	/// frames. A desktop player is the default (not the editor).
	/// </summary>
	public static class Player
	{
		public static bool IsEditor;
		public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
		public static string Identifier = "com.talmenix.game";
		public static bool IsDebugBuild;
		public static string DataPath = Path.Combine(Path.GetTempPath(), "talmenix-player", "Assets");
		public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "talmenix-player", "persistent");
		public static SystemLanguage Language = SystemLanguage.English;
		public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int ScreenWidth = 1920, ScreenHeight = 1080;
		public static bool QuitRequested;

		/// <summary>Scene names in build order; the first is active when the run starts.</summary>
		public static List<string> Scenes = new List<string> { "Main" };

		/// <summary>Every Debug message of the run, as "Log: text", "Error: text", "Warning: text" or "Exception: text".</summary>
		public static readonly List<string> Logs = new List<string>();

		/// <summary>Every call that reached the device's Java side.</summary>
		public static readonly List<JavaCall> JavaCalls = new List<JavaCall>();

		/// <summary>A run's own answer to a Java call; null (or no handler) answers the default of the type.</summary>
		public static Func<JavaCall, object> JavaHandler;

		internal static Vector3 mousePosition;
		internal static bool mouseHeld;
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		/// <summary>Puts the pointer at a screen position, pressed or not, for the next frames.</summary>
		public static void Pointer(float x, float y, bool pressed)
		{
			mousePosition = new Vector3(x, y, 0);
			mouseHeld = pressed;
		}

		/// <summary>The key goes down during the next frame.</summary>
		public static void PressKey(KeyCode key) { keysDown.Add(key); }

		public static void Frame(float step = 1f / 60f)
		{
			Time.deltaTime = step;
			Time.time += step;
			Time.realtimeSinceStartup += step;
			Time.frameCount++;
			Input.BeginFrame();

			var behaviours = GameObject.all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (var b in behaviours)
			{
				if (!b.destroyed && !b.started && b.isActiveAndEnabled)
				{
					b.started = true;
					b.SendMessageByName("Start");
				}
			}
			Run(behaviours, "Update");
			foreach (var b in behaviours)
			{
				if (!b.destroyed && b.gameObject.activeInHierarchy) b.StepCoroutinesAndInvokes();
			}
			Run(behaviours, "LateUpdate");
			foreach (var c in GameObject.all.ToArray().SelectMany(g => g.components.ToArray()))
			{
				if (!c.destroyed && c.gameObject.activeInHierarchy) c.EngineUpdate(step);
			}
			Run(behaviours, "OnGUI");
			Input.EndFrame();
		}

		public static void Frames(int count, float step = 1f / 60f)
		{
			for (int i = 0; i < count; i++) Frame(step);
		}

		static void Run(MonoBehaviour[] behaviours, string message)
		{
			foreach (var b in behaviours)
			{
				if (!b.destroyed && b.started && b.isActiveAndEnabled) b.SendMessageByName(message);
			}
		}

		/// <summary>
		/// Ends the run: every object is destroyed, time and input start again, the settings go back
		/// to a desktop player. Files under the persistent path stay, as on a device.
		/// </summary>
		public static void Reset()
		{
			foreach (var go in GameObject.all.ToArray()) Object.Destroy(go);
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			IsEditor = false;
			IsDebugBuild = false;
			Platform = RuntimePlatform.LinuxPlayer;
			Language = SystemLanguage.English;
			Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			ScreenWidth = 1920;
			ScreenHeight = 1080;
			QuitRequested = false;
			Scenes = new List<string> { "Main" };
			SceneManagement.SceneManager.active = 0;
			Logs.Clear();
			JavaCalls.Clear();
			JavaHandler = null;
			mouseHeld = false;
			mousePosition = Vector3.zero;
			keysDown.Clear();
			Input.BeginFrame();
			PlayerPrefs.Unload();
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static bool isEditor { get { return Player.IsEditor; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return Player.IsEditor ? RuntimePlatform.LinuxEditor : Player.Platform; } }
		public static string identifier { get { return Player.Identifier; } }
		public static string dataPath { get { return Player.DataPath; } }
		public static string streamingAssetsPath { get { return Player.DataPath + "/StreamingAssets"; } }
		public static string persistentDataPath { get { Directory.CreateDirectory(Player.PersistentDataPath); return Player.PersistentDataPath; } }
		public static NetworkReachability internetReachability { get { return Player.Reachability; } }
		public static SystemLanguage systemLanguage { get { return Player.Language; } }
		public static void Quit() { Player.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int width { get { return Player.ScreenWidth; } }
		public static int height { get { return Player.ScreenHeight; } }
	}

	public static class Input
	{
		static bool held, wasHeld;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		internal static void BeginFrame()
		{
			wasHeld = held;
			held = Player.mouseHeld;
			keys = new HashSet<KeyCode>(Player.keysDown);
		}

		internal static void EndFrame() { Player.keysDown.Clear(); }

		public static Vector3 mousePosition { get { return Player.mousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return Player.IsDebugBuild; } }

		static void Write(string kind, object message)
		{
			lock (Player.Logs) Player.Logs.Add(kind + ": " + message);
			Console.WriteLine(kind + ": " + message);
		}

		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogException(Exception exception) { Write("Exception", exception); }
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional
	}

	public enum KeyCode { Escape = 27 }
}
