// Stand-in for Unity's assets and storage (UnityEngine): Resources, TextAsset, AudioClip, AudioSource, PlayerPrefs, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] AudioExtensions = { ".wav", ".ogg", ".mp3" };

		/// <summary>Reads DataPath/Resources/&lt;path&gt;.&lt;ext&gt;: a TextAsset from any file, an AudioClip from a .wav file.</summary>
		public static T Load<T>(string path) where T : Object
		{
			string full = Path.Combine(Application.dataPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string file = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
				.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full)
					&& (typeof(T) != typeof(AudioClip) || AudioExtensions.Contains(Path.GetExtension(f))));
			if (file == null) return null;
			// Unity would return whatever asset type the file holds for Load<Object>; this stub
			// always wraps the file's bytes in a TextAsset.
			if (typeof(T) == typeof(TextAsset) || typeof(T) == typeof(Object)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(full) } as T;
			if (typeof(T) == typeof(AudioClip)) return AudioClip.FromWav(Path.GetFileName(full), File.ReadAllBytes(file)) as T;
			return null;
		}

		/// <summary>Every live object of the type, components and GameObjects alike.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			// Unity also returns inactive objects and loaded assets that are not in any scene;
			// this stub only sees GameObjects in its own live list and their components.
			return GameObject.all.ToArray().SelectMany(g => new Object[] { g }.Concat(g.components)).OfType<T>().Where(o => o != null).ToArray();
		}

		public static T GetBuiltinResource<T>(string path) where T : Object, new()
		{
			// Unity returns one of its built-in assets here; this stub makes a new, empty object
			// that only has the path as its name.
			return new T { name = path };
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] _bytes;
		public TextAsset(byte[] bytes) { _bytes = bytes; }
		public byte[] bytes { get { return _bytes; } }
		public string text { get { return new UTF8Encoding(false).GetString(_bytes).TrimStart('\uFEFF'); } }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		/// <summary>The length comes from the header: the data chunk's size over the byte rate.</summary>
		internal static AudioClip FromWav(string name, byte[] wav)
		{
			int byteRate = BitConverter.ToInt32(wav, 28);
			int pos = 12, dataSize = 0;
			while (pos + 8 <= wav.Length)
			{
				string id = Encoding.ASCII.GetString(wav, pos, 4);
				int size = BitConverter.ToInt32(wav, pos + 4);
				if (id == "data") { dataSize = size; break; }
				pos += 8 + size;
			}
			return new AudioClip
			{
				name = name,
				length = byteRate > 0 ? (float)dataSize / byteRate : 0,
			};
		}
	}

	public sealed class AudioSource : Behaviour
	{
		float played;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (clip == null) return;
			played = 0;
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
			played = 0;
		}

		/// <summary>A non-looping source stops once its clip's length has passed.</summary>
		internal override void EngineUpdate(float deltaTime)
		{
			if (!isPlaying || !enabled) return;
			played += deltaTime * Math.Abs(pitch);
			if (played < clip.length) return;
			if (loop) played %= Math.Max(clip.length, 1e-5f);
			else Stop();
		}
	}

	/// <summary>Kept in a file under persistentDataPath, written by Save and read back by the next run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(FilePath))
					{
						foreach (var kv in JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)))
						{
							prefs[kv.Key] = kv.Value is double d ? (float)d : kv.Value is long l ? (int)l : kv.Value;
						}
					}
				}
				return prefs;
			}
		}

		internal static void Unload() { prefs = null; }

		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Prefs)); }
	}

	/// <summary>Public fields and [SerializeField] fields, as Unity serializes; properties are left out.</summary>
	public static class JsonUtility
	{
		class UnityFieldsResolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				var props = new List<JsonProperty>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized) continue;
						var p = CreateProperty(f, memberSerialization);
						// Unity's JsonUtility leaves readonly fields out; here every public or
						// [SerializeField] instance field, readonly ones included, is written when
						// the JSON is read.
						p.Readable = p.Writable = true;
						props.Add(p);
					}
				}
				return props;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new UnityFieldsResolver() };

		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
	}
}
