// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, Invoke, the build's
// scene list and scene loading. Engine is the stand-in's own: the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30;
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		static readonly List<(string name, Action build, bool bundle)> scenes = new List<(string, Action, bool)> ();
		static readonly List<Action> nextFrame = new List<Action> ();
		internal static float now;
		internal static bool building;
		internal static Scene active;
		static int pending = -1;
		static AsyncOperation pendingOperation;

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

		/// <summary>Every object of the loaded scene, parents before their children.</summary>
		public static IEnumerable<GameObject> Objects ()
		{
			return roots.ToList ().SelectMany (r => new[] { r }.Concat (r.GetComponentsInChildren<Transform> (true).Skip (1).Select (t => t.gameObject)));
		}

		/// <summary>Adds a scene to the build's scene list; a bundle's scene loads only while a loaded AssetBundle lists it.</summary>
		public static void Register (string name, Action build, bool inBundle = false) { scenes.Add ((name, build, inBundle)); }

		public static void NextFrame (Action action) { nextFrame.Add (action); }
		internal static void After (float seconds, Action action)
		{
			var c = new Coroutine { routine = Later (seconds, action) };
			routines.Add (c);
			c.Step ();
		}

		static IEnumerator Later (float seconds, Action action) { yield return new WaitForSeconds (seconds); action (); }

		internal static void Awaken (MonoBehaviour b)
		{
			if (building || b.awoken || b.destroyed) return;
			b.awoken = true;
			b.Send ("Awake");
		}

		internal static AsyncOperation Request (int index, bool async)
		{
			if (index < 0 || index >= scenes.Count || scenes[index].bundle && !AssetBundle.Lists (scenes[index].name)) {
				Debug.LogError ("Scene '" + (index < 0 ? "?" : index < scenes.Count ? scenes[index].name : index.ToString ()) + "' couldn't be loaded: it is not in the build or its AssetBundle is not loaded");
				return null;
			}
			pending = index;
			pendingOperation = async ? new AsyncOperation () : null;
			return pendingOperation;
		}

		internal static int IndexOf (string name) { return scenes.FindIndex (s => s.name == name); }

		/// <summary>Finishes a pending LoadScene and runs the Start of every script that has not started.</summary>
		public static void Settle ()
		{
			while (pending >= 0 && (pendingOperation == null || pendingOperation.progress >= 0.9f)) Load ();
			foreach (var b in Behaviours ().Where (b => !b.started && b.enabled)) {
				b.started = true;
				b.Send ("Start");
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			return Objects ().Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ().Where (b => !b.destroyed && b.gameObject.activeInHierarchy);
		}

		static void Load ()
		{
			var scene = scenes[pending];
			if (pendingOperation != null) { pendingOperation.progress = 1; pendingOperation.isDone = true; }
			pending = -1;
			pendingOperation = null;
			foreach (var g in roots.ToList ()) g.Remove ();
			routines.RemoveAll (r => r.owner != null);
			invokes.Clear ();
			active = new Scene { name = scene.name, buildIndex = IndexOf (scene.name) };
			Debug.Log ("Scene loaded: " + scene.name);
			building = true;
			try { scene.build (); } finally { building = false; }
			foreach (var b in Behaviours ()) Awaken (b);
		}

		/// <summary>One frame: a pending scene, Start, Update, rigidbodies, then Invoke and coroutines in scaled time.</summary>
		public static void Frame ()
		{
			if (pendingOperation != null) pendingOperation.progress = Math.Min (0.9f, pendingOperation.progress + 0.3f);
			Settle ();
			foreach (var b in Behaviours ().Where (b => b.enabled && b.started)) b.Send ("Update");
			// Bodies move only by their velocity, after Update, with no gravity, drag or
			// collisions, while Unity's physics steps before Update and applies all three.
			foreach (var body in Objects ().Where (g => g.activeInHierarchy).Select (g => g.GetComponent<Rigidbody> ()).Where (r => r && !r.isKinematic))
				body.transform.position += body.velocity * Time.deltaTime;
			now += Time.deltaTime;
			foreach (var i in invokes.ToList ().Where (i => invokes.Contains (i) && now >= i.due)) {
				if (i.rate > 0) i.due += i.rate; else invokes.Remove (i);
				if (i.owner) i.owner.Send (i.method);
			}
			foreach (var c in routines.ToList ().Where (c => routines.Contains (c) && c.Ready ())) c.Step ();
			var actions = nextFrame.ToList ();
			nextFrame.Clear ();
			actions.ForEach (a => a ());
			Input.pressed.Clear ();
		}

		/// <summary>Sends a trigger message to every script of both objects, each getting the other's collider.</summary>
		public static void Trigger (string message, GameObject a, GameObject b)
		{
			foreach (var s in a.components.OfType<MonoBehaviour> ().ToList ()) s.Send (message, b.GetComponent<Collider> ());
			foreach (var s in b.components.OfType<MonoBehaviour> ().ToList ()) s.Send (message, a.GetComponent<Collider> ());
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		object wait;
		float due;

		internal bool Ready ()
		{
			if (owner != null && (!owner || !owner.gameObject.activeInHierarchy)) { Engine.routines.Remove (this); return false; }
			if (wait is WaitForSeconds) return Engine.now >= due;
			if (wait is AsyncOperation op) return op.isDone;
			return true;
		}

		internal void Step ()
		{
			bool more;
			try { more = routine.MoveNext (); } catch (Exception e) { Debug.LogError (e.ToString ()); more = false; }
			if (!more) { Engine.routines.Remove (this); return; }
			wait = routine.Current;
			if (wait is WaitForSeconds w) due = Engine.now + w.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// deltaTime is a fixed 1/30 s times timeScale here, so a timeScale of 0.5 gives about
		/// 0.0167 s; Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene (string name) { Engine.Request (Engine.IndexOf (name), false); }
		public static void LoadScene (int index) { Engine.Request (index, false); }
		public static AsyncOperation LoadSceneAsync (string name) { return Engine.Request (Engine.IndexOf (name), true); }
		public static Scene GetActiveScene () { return Engine.active; }
	}
}

namespace UnityEngine.Advertisements { }
namespace UnityEngine.SocialPlatforms { }
