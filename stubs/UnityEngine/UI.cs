// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): the
// controls hold their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction> ();
		public void AddListener (UnityAction call) { listeners.Add (call); }
		public void RemoveAllListeners () { listeners.Clear (); }
		public void Invoke () { foreach (var l in listeners.ToArray ()) l (); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent ();
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}
