// Stand-in for the Unity engine (UnityEngine): time, resources, player prefs, the data folder, the
// log, the camera, and the rendering and animation components as plain holders of their values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime
		{
			get { return Engine.FrameTime; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}

	public static class Application
	{
		internal static string dataFolder;

		/// <summary>
		/// The folder set by Engine.Reset, else one in the user's home; made on first use.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				var path = dataFolder ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".candy-monster");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	/// <summary>
	/// Kept in a JSON file in the data folder, written on every change.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values;

		private static string FileName
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
		}

		private static Dictionary<string, int> Values
		{
			get
			{
				return values ?? (values = File.Exists(FileName)
					? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FileName))
					: new Dictionary<string, int>());
			}
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllText(FileName, JsonSerializer.Serialize(Values));
		}
	}

	/// <summary>
	/// Loads Resources/&lt;path&gt; by its extension: .json or .txt as TextAsset, .png as Sprite, .wav
	/// as AudioClip, .prefab as a prefab asset (outside the scene); null when missing.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		public static Object Load(string path)
		{
			Object asset;
			if (cache.TryGetValue(path, out asset))
				return asset;
			var file = Path.Combine(Engine.ResourcesFolder, path);
			var name = Path.GetFileName(path);
			if (File.Exists(file + ".json") || File.Exists(file + ".txt"))
				asset = new TextAsset(File.ReadAllText(File.Exists(file + ".json") ? file + ".json" : file + ".txt"));
			else if (File.Exists(file + ".png"))
			{
				var header = File.ReadAllBytes(file + ".png");
				asset = new Sprite { rect = new Rect(0, 0, BigEndian(header, 16), BigEndian(header, 20)) };
			}
			else if (File.Exists(file + ".wav"))
				asset = new AudioClip();
			else if (File.Exists(file + ".prefab"))
			{
				using (var document = JsonDocument.Parse(File.ReadAllText(file + ".prefab")))
					asset = Engine.Build(document.RootElement.Clone(), name);
			}
			if (asset != null)
				asset.name = name;
			return cache[path] = asset;
		}

		private static int BigEndian(byte[] bytes, int offset)
		{
			return bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }

		public override string ToString()
		{
			return text;
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; internal set; }
	}

	public class AudioClip : Object
	{
	}

	/// <summary>
	/// The speaker's stand-in: logs the clip it plays.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("Audio: playing " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Debug.Log("Audio: sound " + oneShot.name);
		}
	}

	/// <summary>
	/// Maps screen to world one to one.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main { get; } = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}
	}

	/// <summary>
	/// Records the triggers set; a trigger with an animation event in the prefab sends that event
	/// to this object one frame later.
	/// </summary>
	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, string> events = new Dictionary<string, string>();

		public List<string> Triggers { get; } = new List<string>();

		public void SetTrigger(string name)
		{
			Triggers.Add(name);
			string method;
			if (events.TryGetValue(name, out method))
				Engine.QueueEvent(this, method);
		}
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class MeshRenderer : Component
	{
		public string sortingLayerName;
		public int sortingOrder;
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}

	public class Canvas : Behaviour
	{
		public bool overrideSorting;
		public string sortingLayerName;
	}

	public class ParticleSystem : Component
	{
	}

	public class AsyncOperation
	{
		internal string sceneName;

		public bool allowSceneActivation { get; set; } = true;

		public bool isDone { get; internal set; }
	}
}
