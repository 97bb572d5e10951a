// Stand-in for the Unity engine (UnityEngine): plain objects, components and world-space
// transforms that the game's scripts run on. Not Unity: nothing is rendered or simulated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) { return (!a && !b) || ReferenceEquals (a, b) && a; }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object b && this == b; }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object obj, float t = 0)
		{
			if (t > 0) { Engine.After (t, () => Destroy (obj)); return; }
			// Removal takes effect at once here, and an awoken script destroyed on its own gets no
			// OnDestroy; Unity delays destruction until after the current Update loop and sends
			// OnDestroy.
			if (obj is GameObject go) go.Remove ();
			else if (obj is Component c && c.gameObject) c.gameObject.components.Remove (c);
			if (obj) obj.destroyed = true;
		}

		public static T FindObjectOfType<T> () where T : class
		{
			return Engine.Objects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool self = true;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name = "New Game Object")
		{
			this.name = name;
			components.Add (new Transform { gameObject = this });
			Engine.roots.Add (this);
		}

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (self == value) return;
			self = value;
			// Only Awake is sent on activation and coroutines are dropped on deactivation; Unity
			// also sends OnEnable and OnDisable, which this stub never calls.
			foreach (var b in GetComponentsInChildren<MonoBehaviour> (true))
				if (!value) Engine.routines.RemoveAll (r => r.owner == b);
				else if (b.gameObject.activeInHierarchy) Engine.Awaken (b);
		}

		public static GameObject Find (string name)
		{
			return Engine.Objects ().FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}

		public T GetComponent<T> () where T : class { return components.OfType<T> ().FirstOrDefault (); }
		public T GetComponentInChildren<T> (bool includeInactive = false) where T : class { return GetComponentsInChildren<T> (includeInactive).FirstOrDefault (); }
		public T[] GetComponents<T> () where T : class { return components.OfType<T> ().ToArray (); }

		public T[] GetComponentsInChildren<T> (bool includeInactive = false) where T : class
		{
			var list = new List<T> ();
			if (includeInactive || activeInHierarchy) list.AddRange (components.OfType<T> ());
			foreach (var child in transform.children) list.AddRange (child.gameObject.GetComponentsInChildren<T> (includeInactive));
			return list.ToArray ();
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add (c);
			if (c is MonoBehaviour b && activeInHierarchy) Engine.Awaken (b);
			return c;
		}

		internal void Remove ()
		{
			transform.parent = null;
			Engine.roots.Remove (this);
			foreach (var g in new[] { this }.Concat (GetComponentsInChildren<Transform> (true).Select (t => t.gameObject))) {
				g.destroyed = true;
				foreach (var c in g.components) {
					c.destroyed = true;
					if (c is MonoBehaviour b && b.awoken) b.Send ("OnDestroy");
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : class { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : class { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print (object message) { Debug.Log (message); }

		internal void Send (string message, params object[] args)
		{
			for (var t = GetType (); t != typeof (MonoBehaviour); t = t.BaseType) {
				var m = t.GetMethod (message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (m == null) continue;
				try { m.Invoke (this, m.GetParameters ().Length == 0 ? null : args); }
				catch (System.Reflection.TargetInvocationException e) { Debug.LogError (e.InnerException.ToString ()); }
				return;
			}
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add (c);
			c.Step ();
			return c;
		}

		public void StopCoroutine (Coroutine routine)
		{
			if (routine == null) throw new NullReferenceException ("routine is null");
			Engine.routines.Remove (routine);
		}
		public void Invoke (string method, float time) { InvokeRepeating (method, time, 0); }
		public void InvokeRepeating (string method, float time, float repeatRate)
		{
			Engine.invokes.Add (new Engine.Invocation { owner = this, method = method, due = Engine.now + time, rate = repeatRate });
		}
		public void CancelInvoke () { Engine.invokes.RemoveAll (i => i.owner == this); }
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		/// <summary>
		/// localRotation returns the world rotation, and a child keeps its own world position and
		/// rotation when its parent moves or turns; in Unity both follow the parent.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children[index]; }

		public Transform parent
		{
			get { return parentTransform; }
			set {
				if (parentTransform != null) parentTransform.children.Remove (this);
				else Engine.roots.Remove (gameObject);
				parentTransform = value;
				if (value != null) value.children.Add (this);
				else if (!destroyed) Engine.roots.Add (gameObject);
			}
		}

		public void Rotate (float x, float y, float z) { rotation = rotation * Quaternion.Euler (x, y, z); }
		public void LookAt (Transform target) { rotation = Quaternion.LookRotation (target.position - position); }
	}
}
