// Stand-in for the engine's UI library (UnityEngine.UI): the members that the scripts and the start use.
using System;

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	public class Toggle : MonoBehaviour
	{
		bool value;
		// The scene wires the listener; it is called when isOn takes another value.
		public Action<bool> onValueChanged;

		public bool isOn {
			get { return value; }
			set {
				if (this.value == value) return;
				this.value = value;
				onValueChanged?.Invoke(value);
			}
		}
	}
}
