// Stand-in for the Unity engine's player loop (UnityEngine): runs frames at a fixed step, builds
// objects from prefab descriptors, loads scenes, and gives the host and tests the screen as text
// and its buttons to click. Not the engine itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances Time.time by exactly this step, so RunSeconds(0.5f) runs 30 frames;
		/// in Unity the frame length follows the real frame rate.
		/// </summary>
		public const float FrameTime = 1f / 60;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		private static readonly HashSet<GameObject> _kept = new HashSet<GameObject>();
		private static readonly List<MonoBehaviour> _starting = new List<MonoBehaviour>();
		private static readonly List<Object> _destroying = new List<Object>();
		private static readonly List<(int frame, Animator animator, string method)> _events = new List<(int, Animator, string)>();
		private static readonly List<Button> _shownButtons = new List<Button>();
		internal static string pendingScene;
		internal static AsyncOperation pendingAsync;

		public static int Frame { get; private set; }

		public static string ResourcesFolder { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static string ScenesFolder { get; } = Path.Combine(AppContext.BaseDirectory, "Scenes");

		/// <summary>
		/// Drops every object, pending call and tween, and starts again at frame 0 with the given
		/// data folder (null: the default one in the user's home).
		/// </summary>
		public static void Reset(string dataFolder)
		{
			foreach (var gameObject in Objects(true))
			{
				gameObject.destroyed = true;
				gameObject.components.ForEach(i => i.destroyed = true);
			}
			roots.Clear();
			_kept.Clear();
			_starting.Clear();
			_destroying.Clear();
			_events.Clear();
			_shownButtons.Clear();
			pendingScene = null;
			pendingAsync = null;
			Frame = 0;
			Time.time = 0;
			global::LeanTween.tweens.Clear();
			Resources.cache.Clear();
			Application.dataFolder = dataFolder;
			PlayerPrefs.values = null;
		}

		public static void RunSeconds(float seconds)
		{
			RunFrames((int)Math.Round(seconds / FrameTime));
		}

		public static void RunFrames(int count)
		{
			for (int i = 0; i < count; i++)
				RunFrame();
		}

		/// <summary>
		/// Engine never calls Awake, FixedUpdate or LateUpdate; Unity calls Awake once before a
		/// behaviour's first OnEnable and the other two every frame.
		/// </summary>
		private static void RunFrame()
		{
			Frame++;
			Time.time = Frame * FrameTime;
			if (pendingAsync != null && pendingAsync.allowSceneActivation)
			{
				LoadScene(pendingAsync.sceneName);
				pendingAsync.isDone = true;
				pendingAsync = null;
			}
			if (pendingScene != null)
			{
				var scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
			StartNew();
			var behaviours = Behaviours();
			foreach (var behaviour in behaviours.Where(i => i.enabledNow && i.started))
				Call(behaviour, "Update");
			foreach (var behaviour in Behaviours())
			{
				foreach (var coroutine in behaviour.routines.ToList())
				{
					if (!coroutine.endOfFrame && coroutine.lastFrame < Frame && Time.time + 1e-4f >= coroutine.resumeAt && behaviour.routines.Contains(coroutine))
						Step(behaviour, coroutine);
				}
			}
			global::LeanTween.Run();
			// A queued event fires on the first frame after QueueEvent and calls the named
			// parameterless method on every MonoBehaviour of the animator's object; Unity fires an
			// animation event when its clip reaches the event's time.
			foreach (var animationEvent in _events.Where(i => i.frame <= Frame).ToList())
			{
				_events.Remove(animationEvent);
				if (animationEvent.animator == null)
					continue;
				foreach (var behaviour in animationEvent.animator.gameObject.components.OfType<MonoBehaviour>().ToList())
					Call(behaviour, animationEvent.method);
			}
			foreach (var behaviour in Behaviours())
			{
				foreach (var coroutine in behaviour.routines.Where(i => i.endOfFrame).ToList())
					Step(behaviour, coroutine);
			}
			while (_destroying.Count > 0)
			{
				var target = _destroying[0];
				_destroying.RemoveAt(0);
				DestroyNow(target);
			}
		}

		private static void StartNew()
		{
			MonoBehaviour next;
			_starting.RemoveAll(i => i.destroyed);
			while ((next = _starting.FirstOrDefault(i => i.enabledNow && !i.destroyed)) != null)
			{
				_starting.Remove(next);
				next.started = true;
				Call(next, "Start");
			}
		}

		/// <summary>
		/// Every live object in the scene and the kept ones, parents before children; active ones
		/// only unless asked for all.
		/// </summary>
		internal static List<GameObject> Objects(bool all = false)
		{
			var result = new List<GameObject>();
			var open = new Stack<GameObject>(roots.AsEnumerable().Reverse());
			while (open.Count > 0)
			{
				var gameObject = open.Pop();
				if (!all && !gameObject.activeSelf)
					continue;
				result.Add(gameObject);
				for (int i = gameObject.transform.children.Count - 1; i >= 0; i--)
					open.Push(gameObject.transform.children[i].gameObject);
			}
			return result;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			return Objects().SelectMany(i => i.components).OfType<MonoBehaviour>().Where(i => i.enabledNow).ToList();
		}

		internal static void Step(MonoBehaviour behaviour, Coroutine coroutine)
		{
			coroutine.lastFrame = Frame;
			coroutine.endOfFrame = false;
			coroutine.resumeAt = 0;
			bool more = false;
			Guard(() => more = coroutine.routine.MoveNext());
			if (!more)
			{
				behaviour.routines.Remove(coroutine);
				return;
			}
			// Only WaitForSeconds and WaitForEndOfFrame are understood here, and any other yielded
			// value, a Coroutine included, resumes on the next frame; Unity makes a coroutine that
			// yields a Coroutine wait until that one finishes.
			var wait = coroutine.routine.Current as WaitForSeconds;
			if (wait != null)
				coroutine.resumeAt = Time.time + wait.seconds;
			coroutine.endOfFrame = coroutine.routine.Current is WaitForEndOfFrame;
		}

		/// <summary>
		/// Runs game code; an exception is logged and the caller goes on, as in Unity.
		/// </summary>
		public static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
					e = e.InnerException;
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Calls a lifecycle method or animation event by name, private ones included.
		/// </summary>
		private static void Call(MonoBehaviour behaviour, string method)
		{
			var key = behaviour.GetType().FullName + "." + method;
			MethodInfo info;
			if (!_methods.TryGetValue(key, out info))
			{
				for (var type = behaviour.GetType(); info == null && type != null; type = type.BaseType)
					info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				_methods[key] = info;
			}
			if (info != null)
				Guard(() => info.Invoke(behaviour, null));
		}

		internal static void Enable(Component component)
		{
			var behaviour = component as MonoBehaviour;
			if (behaviour == null || behaviour.enabledNow || behaviour.destroyed)
				return;
			behaviour.enabledNow = true;
			behaviour.awoken = true;
			if (!behaviour.started)
				_starting.Add(behaviour);
			Call(behaviour, "OnEnable");
		}

		internal static void Activate(GameObject gameObject)
		{
			if (!gameObject.activeInHierarchy)
				return;
			foreach (var component in gameObject.components.ToList())
				Enable(component);
			foreach (var child in gameObject.transform.children.ToList())
				Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject gameObject)
		{
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().Where(i => i.enabledNow).ToList())
			{
				behaviour.enabledNow = false;
				behaviour.StopAllCoroutines();
				Call(behaviour, "OnDisable");
			}
			foreach (var child in gameObject.transform.children.ToList())
				Deactivate(child.gameObject);
		}

		internal static void Destroy(Object target)
		{
			_destroying.Add(target);
		}

		private static void DestroyNow(Object target)
		{
			if (target.destroyed)
				return;
			var gameObject = target as GameObject;
			if (gameObject == null)
			{
				// A destroyed component is only marked here: it stays in its object's component
				// list and gets no OnDisable or OnDestroy, and a MonoBehaviour keeps its enabled
				// flag, so Update still reaches it; Unity removes the component and calls
				// OnDisable and OnDestroy.
				target.destroyed = true;
				return;
			}
			Deactivate(gameObject);
			var subtree = Subtree(gameObject);
			foreach (var behaviour in subtree.SelectMany(i => i.components).OfType<MonoBehaviour>().Where(i => i.awoken).ToList())
				Call(behaviour, "OnDestroy");
			foreach (var item in subtree)
			{
				item.destroyed = true;
				item.transform.destroyed = true;
				item.components.ForEach(i => i.destroyed = true);
			}
			if (gameObject.transform.parent != null)
				gameObject.transform.parent.children.Remove(gameObject.transform);
			roots.Remove(gameObject);
			_kept.Remove(gameObject);
		}

		internal static void DontDestroyOnLoad(GameObject gameObject)
		{
			_kept.Add(gameObject);
		}

		internal static void QueueEvent(Animator animator, string method)
		{
			_events.Add((Frame + 1, animator, method));
		}

		private static void LoadScene(string name)
		{
			foreach (var root in roots.Where(i => !_kept.Contains(i)).ToList())
				DestroyNow(root);
			using (var document = JsonDocument.Parse(File.ReadAllText(Path.Combine(ScenesFolder, name + ".json"))))
			{
				foreach (var item in document.RootElement.EnumerateArray())
				{
					if (item.ValueKind == JsonValueKind.String)
						Object.Instantiate(Resources.Load<GameObject>(item.GetString())).name = Path.GetFileName(item.GetString());
					else
						Spawn(Build(item.Clone(), null));
				}
			}
		}

		/// <summary>
		/// Makes a built object live as a scene root and enables what is active in it.
		/// </summary>
		internal static GameObject Spawn(GameObject gameObject)
		{
			Subtree(gameObject).ForEach(i => i.live = true);
			roots.Add(gameObject);
			Activate(gameObject);
			return gameObject;
		}

		/// <summary>
		/// Builds an object, outside the scene, from a prefab descriptor: its components, children,
		/// prefab fields and animation events; then binds its serialized fields that are still null.
		/// </summary>
		internal static GameObject Build(JsonElement descriptor, string name)
		{
			JsonElement value;
			var gameObject = new GameObject(descriptor.TryGetProperty("name", out value) ? value.GetString() : name);
			gameObject.source = descriptor;
			if (descriptor.TryGetProperty("active", out value))
				gameObject.activeSelf = value.GetBoolean();
			if (descriptor.TryGetProperty("components", out value))
			{
				foreach (var component in value.EnumerateArray())
					gameObject.AddComponent(FindType(component.GetString()));
			}
			if (descriptor.TryGetProperty("children", out value))
			{
				foreach (var child in value.EnumerateArray())
					Build(child, null).transform.SetParent(gameObject.transform, false);
			}
			if (descriptor.TryGetProperty("prefabs", out value))
			{
				foreach (var prefab in value.EnumerateObject())
				{
					foreach (var component in gameObject.components)
					{
						var field = SerializedFields(component.GetType()).FirstOrDefault(i => i.Name == prefab.Name);
						if (field != null)
							field.SetValue(component, Resources.Load<GameObject>(prefab.Value.GetString()));
					}
				}
			}
			if (descriptor.TryGetProperty("animationEvents", out value))
			{
				foreach (var animationEvent in value.EnumerateObject())
					gameObject.GetComponent<Animator>().events[animationEvent.Name] = animationEvent.Value.GetString();
			}
			Bind(gameObject);
			return gameObject;
		}

		/// <summary>
		/// Each null GameObject or component field goes to the descendant named like it, else to
		/// that component on the same object, else to a new child named like it.
		/// </summary>
		private static void Bind(GameObject gameObject)
		{
			foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
			{
				foreach (var field in SerializedFields(behaviour.GetType()))
				{
					var type = field.FieldType;
					bool isObject = type == typeof(GameObject);
					// Unity leaves an unassigned serialized reference null; here each such field
					// is filled, with a new child object when nothing matches.
					if ((!isObject && !typeof(Component).IsAssignableFrom(type)) || field.GetValue(behaviour) != null)
						continue;
					var target = Subtree(gameObject).Skip(1).FirstOrDefault(i => i.name == field.Name);
					object bound = null;
					if (target == null && !isObject)
						bound = gameObject.GetComponent(type);
					if (target == null && bound == null)
					{
						target = new GameObject(field.Name);
						target.transform.SetParent(gameObject.transform, false);
						if (!isObject)
							target.AddComponent(type);
						Bind(target);
					}
					if (bound == null)
						bound = isObject ? target : target.GetComponent(type) ?? target.AddComponent(type);
					field.SetValue(behaviour, bound);
				}
			}
		}

		private static List<GameObject> Subtree(GameObject root)
		{
			var list = new List<GameObject> { root };
			for (int i = 0; i < list.Count; i++)
				list.AddRange(list[i].transform.children.Select(c => c.gameObject));
			return list;
		}

		private static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
						yield return field;
				}
			}
		}

		/// <summary>
		/// A component type of the engine or of the game's scripts (the Assets.Code assembly).
		/// </summary>
		private static Type FindType(string name)
		{
			var type = new[] { typeof(Engine).Assembly, Assembly.Load("Assets.Code") }.SelectMany(i => i.GetTypes())
				.FirstOrDefault(i => i.Name == name && typeof(Component).IsAssignableFrom(i));
			if (type == null)
				throw new ArgumentException("No component type " + name);
			return type;
		}

		/// <summary>
		/// The active objects as an indented tree with their texts; clickable buttons are numbered
		/// for Click.
		/// </summary>
		public static string Show()
		{
			_shownButtons.Clear();
			var text = new StringBuilder();
			foreach (var gameObject in Objects())
			{
				int depth = 0;
				for (var parent = gameObject.transform.parent; parent != null; parent = parent.parent)
					depth++;
				text.Append(new string(' ', depth * 2));
				var button = gameObject.GetComponent<Button>();
				if (button != null && button.interactable)
				{
					_shownButtons.Add(button);
					text.Append("[" + _shownButtons.Count + "] ");
				}
				text.Append(gameObject.name);
				foreach (var component in gameObject.components)
					text.Append(Describe(component));
				text.AppendLine();
			}
			return text.ToString();
		}

		private static string Describe(Component component)
		{
			var result = "";
			var uiText = component as Text;
			var textMesh = component as TextMesh;
			var image = component as Image;
			var sprite = component as SpriteRenderer;
			if (uiText != null || textMesh != null)
				result += " \"" + (uiText != null ? uiText.text : textMesh.text).Replace("\n", " ") + "\"";
			if (image != null && image.fillAmount != 1f)
				result += " fill " + image.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
			var color = image != null ? image.color : sprite != null ? sprite.color : textMesh != null ? textMesh.color : Color.white;
			if (color.r < 1f)
				result += " (dimmed)";
			return result;
		}

		/// <summary>
		/// Clicks button N of the last Show, or the first clickable one whose path contains the
		/// text; false when there is none.
		/// </summary>
		public static bool Click(string which)
		{
			int number;
			Button button;
			if (int.TryParse(which, out number))
				button = number >= 1 && number <= _shownButtons.Count ? _shownButtons[number - 1] : null;
			else
				button = Objects().Select(i => i.GetComponent<Button>()).FirstOrDefault(i => i != null && PathOf(i.gameObject).IndexOf(which, StringComparison.OrdinalIgnoreCase) >= 0 && i.interactable);
			if (button == null || !button.interactable || !button.gameObject.activeInHierarchy)
				return false;
			Guard(button.onClick.Invoke);
			return true;
		}

		private static string PathOf(GameObject gameObject)
		{
			var parent = gameObject.transform.parent;
			return parent == null ? gameObject.name : PathOf(parent.gameObject) + "/" + gameObject.name;
		}
	}
}
