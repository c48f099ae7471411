// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// Not the engine: just what the game's code calls, run by Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// As in Unity, a destroyed object compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		/// <summary>
		/// A GameObject copy is rebuilt from its prefab descriptor, so run-time changes to the
		/// original are not carried over, and any other object is shallow-copied alone; Unity
		/// clones the original's current state, and cloning a component clones its whole
		/// GameObject.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var gameObject = original as GameObject;
			if (gameObject != null)
				return (T)(Object)Engine.Spawn(Engine.Build(gameObject.source, gameObject.name + "(Clone)"));
			var copy = (T)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
				Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var component = target as Component;
			Engine.DontDestroyOnLoad(component != null ? component.gameObject : (GameObject)target);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Objects().SelectMany(i => i.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal System.Text.Json.JsonElement source;
		internal bool live;

		internal GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives objects outside the UI a
			// plain Transform.
			transform = new RectTransform { gameObject = this, name = name };
		}

		public Transform transform { get; private set; }

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value)
				return;
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (!live)
				return;
			if (!wasActive && activeInHierarchy)
				Engine.Activate(this);
			else if (wasActive && !activeInHierarchy)
				Engine.Deactivate(this);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			if (type.IsInstanceOfType(transform))
				return transform;
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds what [RequireComponent] names first; a component added to a live, active object is
		/// enabled at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.Type) == null)
					AddComponent(require.Type);
			}
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if (live && activeInHierarchy)
				Engine.Enable(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool enabledNow;
		internal bool started;
		internal bool awoken;
		internal List<Coroutine> routines = new List<Coroutine>();

		/// <summary>
		/// Runs the routine to its first yield at once, then on from the frame loop.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { routine = routine };
			routines.Add(coroutine);
			Engine.Step(this, coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			routines = new List<Coroutine>();
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal float resumeAt;
		internal bool endOfFrame;
		internal int lastFrame;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Transform parent { get; private set; }

		/// <summary>
		/// World position: the parent's position plus the local one (no rotation or scale).
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			var world = position;
			if (parent != null)
				parent.children.Remove(this);
			else
				Engine.roots.Remove(gameObject);
			parent = newParent;
			if (parent != null)
				parent.children.Add(this);
			else if (gameObject.live)
				Engine.roots.Add(gameObject);
			if (worldPositionStays)
				position = world;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchorMin;
		public Vector2 anchorMax;
		public Vector2 offsetMin;
		public Vector2 offsetMax;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Rect rect
		{
			// This rectangle always starts at 0,0; Unity places it relative to the pivot, at minus
			// half the width and height for the default centre pivot.
			get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); }
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type)
		{
			Type = type;
		}

		public Type Type { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
