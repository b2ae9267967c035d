// Stand-in for Unity's UI and events: texts, images, buttons, sliders, scroll views and UnityEvent.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.EventSystems { }

namespace UnityEngine.Advertisements { }

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }
		ButtonClickedEvent clicked = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return clicked; } }
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Slider : Behaviour
	{
		public float minValue, maxValue = 1;
		float current;
		/// <summary>
		/// Changing minValue or maxValue afterwards leaves the value unclamped here, unlike Unity's
		/// Slider, which clamps it again.
		/// </summary>
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class Scrollbar : Behaviour { }

	public class ScrollRect : Behaviour
	{
		public Scrollbar verticalScrollbar;
	}
}
