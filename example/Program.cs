// The host program: it does Unity's part and no more. It registers the build's scenes, loads
// MainGameSelection, then plays by the commands read from a file or standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the scenes from text commands. Main registers the scene builders, loads the hub, and then
/// hands each input line to Run until the input ends or a line reads quit. Run splits a line into a
/// command and up to two arguments and acts on the active objects. It prints input errors as "? "
/// lines, logs exceptions from the game's code, and calls Engine.Settle after every line, whether
/// it failed or not. Wait advances frames in real time, Call invokes a component method by
/// reflection, and Show and ShowObject print the active hierarchy or a single object.
/// </summary>
public static class Program
{
	public static void Main (string[] args)
	{
		HubScene.Register ();
		PptgScenes.Register ();
		FenrizaScenes.Register ();
		PctScene.Register ();
		Run ("load MainGameSelection");
		// A file path given as the first argument takes the place of standard input.
		var input = args.Length > 0 ? new StreamReader (args[0]) : Console.In;
		for (string line; (line = input.ReadLine ()) != null && line.Trim () != "quit";)
			Run (line);
	}

	static GameObject Active (string name)
	{
		// A missing object becomes an ArgumentException, so Run reports it as an input error
		// rather than logging it.
		return GameObject.Find (name) ?? throw new ArgumentException ("no active object " + name);
	}

	public static void Run (string line)
	{
		// The limit of 3 keeps the rest of the line in the third word, so "call A.B some text"
		// passes "some text" as a single argument.
		var words = line.Trim ().Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped without being echoed.
		if (words.Length == 0 || words[0].StartsWith ("#")) return;
		Console.WriteLine ("> " + line.Trim ());
		string Arg (int i) { return words.Length > i ? words[i] : throw new ArgumentException ("missing argument"); }
		float Number (int i) { return float.Parse (Arg (i), CultureInfo.InvariantCulture); }
		try {
			switch (words[0]) {
			case "load": SceneManager.LoadScene (Arg (1)); break;
			case "call": Call (Arg (1), words.Length > 2 ? words[2] : null); break;
			case "click":
				var button = Active (Arg (1)).GetComponent<Button> () ?? throw new ArgumentException (words[1] + " has no Button");
				if (button.interactable) button.onClick.Invoke (); else Console.WriteLine (words[1] + " is not interactable");
				break;
			case "wait": Wait (Number (1)); break;
			case "enter": case "stay": case "exit":
				// The command word becomes the message name: enter gives OnTriggerEnter, stay
				// gives OnTriggerStay and exit gives OnTriggerExit. The two active objects are
				// passed in order.
				Engine.Trigger ("OnTrigger" + char.ToUpper (words[0][0]) + words[0].Substring (1), Active (Arg (1)), Active (Arg (2)));
				break;
			// Sets the velocity along the object's own forward axis, with the number as speed.
			case "speed": var body = Active (Arg (1)).GetComponent<Rigidbody> (); body.velocity = body.transform.forward * Number (2); break;
			case "axis": Input.axes[Arg (1)] = Number (2); break;
			case "key": Input.pressed.Add (Enum.Parse<KeyCode> (Arg (1))); break;
			case "platform": Application.platform = Enum.Parse<RuntimePlatform> (Arg (1)); break;
			case "offline": Application.internetReachability = NetworkReachability.NotReachable; break;
			case "online": Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; break;
			case "pref": PlayerPrefs.SetInt (Arg (1), int.Parse (Arg (2))); break;
			case "prefs": foreach (var p in PlayerPrefs.All ()) Console.WriteLine (p.Key + " = " + p.Value); break;
			case "show": if (words.Length > 1) ShowObject (Active (words[1])); else Show (); break;
			default: throw new ArgumentException ("unknown command " + words[0]);
			}
		} catch (Exception e) when (e.GetType () == typeof (ArgumentException) || e is FormatException) {
			Console.WriteLine ("? " + e.Message);
		} catch (Exception e) {
			// As in Unity, an exception of the game's code is logged and the game goes on.
			Debug.LogError ((e is System.Reflection.TargetInvocationException ? e.InnerException : e).ToString ());
		}
		// This runs after every command, including ones that threw.
		Engine.Settle ();
	}

	/// <summary>Runs frames of 1/30 s in real time, so a download or a load on another thread goes on meanwhile.</summary>
	static void Wait (float seconds)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew ();
		// The frame count is rounded: 1 second gives 30 frames, and 0.01 gives none.
		for (int i = 1; i <= Math.Round (seconds / Engine.FrameTime); i++) {
			Engine.Frame ();
			// This is how far frame i's scheduled time lies beyond the elapsed milliseconds. The
			// loop sleeps only when it is ahead, and when it is behind, frames run back to back to
			// catch up.
			var ahead = i * Engine.FrameTime * 1000 - clock.ElapsedMilliseconds;
			if (ahead > 0) System.Threading.Thread.Sleep ((int)ahead);
		}
	}

	/// <summary>What a UI control wired to that public method does.</summary>
	static void Call (string target, string arg)
	{
		var parts = target.Split ('.');
		// The first component found on an active object whose type name matches wins.
		var script = Engine.Objects ().Where (g => g.activeInHierarchy).SelectMany (g => g.GetComponents<Component> ())
			.FirstOrDefault (c => c.GetType ().Name == parts[0]) ?? throw new ArgumentException ("no active " + parts[0]);
		// The method is chosen by name and by taking no parameter or one. If several overloads
		// fit, the first one reflection returns is used.
		var method = script.GetType ().GetMethods ().FirstOrDefault (m => m.Name == parts[1] && m.GetParameters ().Length == (arg == null ? 0 : 1))
			?? throw new ArgumentException (parts[0] + " has no public " + parts[1]);
		// The argument text is converted to the parameter type with invariant culture, so "3"
		// becomes an int and "0.5" a float.
		method.Invoke (script, arg == null ? null : new[] { Convert.ChangeType (arg, method.GetParameters ()[0].ParameterType, CultureInfo.InvariantCulture) });
	}

	static void Show ()
	{
		Console.WriteLine ("Scene " + SceneManager.GetActiveScene ().name);
		foreach (var g in Engine.Objects ().Where (g => g.activeInHierarchy)) {
			// Indents each name by two spaces per level of depth below the root.
			var line = new string (' ', 2 * Depth (g.transform)) + g.name;
			var text = g.GetComponent<Text> ();
			if (text) line += text.enabled ? " \"" + text.text + "\"" : " (text hidden)";
			var slider = g.GetComponent<Slider> ();
			if (slider) line += " = " + slider.value.ToString ("0.00", CultureInfo.InvariantCulture);
			var image = g.GetComponent<Image> ();
			if (image && image.sprite) line += " [" + image.sprite.name + "]";
			var button = g.GetComponent<Button> ();
			if (button && !button.interactable) line += " (not interactable)";
			Console.WriteLine (line);
		}
	}

	static int Depth (Transform t) { return t.parent == null ? 0 : 1 + Depth (t.parent); }

	static void ShowObject (GameObject g)
	{
		Console.WriteLine (g.name + " at " + g.transform.position + " angles " + g.transform.eulerAngles + (g.tag != "Untagged" ? " tag " + g.tag : ""));
		// Skips the first component, which in Unity is the Transform.
		foreach (var c in g.GetComponents<Component> ().Skip (1)) {
			var line = "  " + c.GetType ().Name + (c is Behaviour b ? (b.enabled ? " on" : " off") : "");
			if (c is Camera cam) line += " fov " + cam.fieldOfView.ToString ("0.0", CultureInfo.InvariantCulture);
			if (c is Rigidbody r) line += (r.isKinematic ? " kinematic" : "") + " speed " + r.velocity.magnitude.ToString ("0.0", CultureInfo.InvariantCulture);
			if (c is AudioSource a) line += (a.isPlaying ? " playing" : "") + (a.mute ? " muted" : "");
			if (c is Text || c is Image) {
				var color = c is Text t ? t.color : ((Image)c).color;
				line += string.Format (CultureInfo.InvariantCulture, " color ({0}, {1}, {2}, {3})", color.r, color.g, color.b, color.a);
			}
			Console.WriteLine (line);
		}
	}
}
