// Stand-in for Unity's UI (UnityEngine.UI: Text, Image, RawImage, Button, Toggle, Slider) and its events
// (UnityEngine.Events: UnityEvent, UnityAction). A click comes from the host's shell.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction c in calls) c(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in calls) c(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour { }

	public class RawImage : Behaviour
	{
		public Texture texture;
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	/// <summary>Setting isOn to another value calls onValueChanged, as a click does.</summary>
	public class Toggle : Behaviour
	{
		bool on;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
	}

	public class Slider : Behaviour
	{
		public float maxValue = 1, value;
	}
}
