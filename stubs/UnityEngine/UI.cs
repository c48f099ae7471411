// Stand-in for Unity's UI module (UnityEngine.UI) and its events (UnityEngine.Events): the parts
// hold their values; a Button's onClick runs its listeners when the host or a test clicks it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> _listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			_listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			_listeners.Remove(call);
		}

		public void Invoke()
		{
			foreach (var listener in _listeners.ToList())
				listener();
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
		public float fillAmount = 1f;
		public Sprite sprite;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick { get; } = new UnityEvent();

		public bool interactable { get; set; } = true;
	}

	public class AspectRatioFitter : Behaviour
	{
		public float aspectRatio;
	}
}
