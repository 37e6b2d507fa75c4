// Stand-in for the engine's UI module: the widgets' state that the scripts set and read, with
// nothing drawn.
using System;

namespace UnityEngine.UI {

	public class Button : Component {
		public bool interactable = true;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Text : Component {
		public string text = "";
	}

	public class Slider : Component {
		public float minValue, maxValue = 1f;
		float current;

		// Held between minValue and maxValue.
		public float value {
			get { return current; }
			set { current = Math.Clamp (value, minValue, maxValue); }
		}
	}
}
