// Stand-in for the engine's UI (UnityEngine.UI: Text, Image, Button, Slider, ColorBlock; and
// UnityEngine.CanvasGroup and Sprite): plain values, and Button/Slider callbacks the host invokes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class CanvasGroup : Component {
		public bool blocksRaycasts = true;
	}
	public class Sprite : Object { }
}

namespace UnityEngine.Events {
	public class UnityEvent {
		readonly List<Action> listeners = new List<Action> ();
		public void AddListener (Action call) { listeners.Add (call); }
		public void Invoke () { foreach (Action a in listeners.ToArray ()) a (); }
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}
	public class Text : Graphic {
		public string text = "";
	}
	public class Image : Graphic {
		public Sprite sprite;
	}
	public struct ColorBlock {
		public Color normalColor;
	}
	public class Button : Behaviour {
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { normalColor = Color.white };
		/// <summary>What a press does; the scene wires it.</summary>
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
	public class Slider : Behaviour {
		public float minValue, maxValue = 1f;
		float _value;
		public float value {
			get { return _value; }
			set { _value = Math.Clamp (value, Math.Min (minValue, maxValue), Math.Max (minValue, maxValue)); }
		}
	}
}
