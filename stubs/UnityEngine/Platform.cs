// Stand-in for the Unity engine (UnityEngine): the device around the game: platform, network,
// input, the data folder with PlayerPrefs, asset bundles and JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, WindowsEditor, Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum KeyCode { Escape }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>The data folder: GAME_DATA, or PlayerData under the working folder.</summary>
		public static string persistentDataPath
		{
			// Unity gives a fixed folder for each application here. This stub takes GAME_DATA, or
			// PlayerData under the working folder, and creates it.
			get { return Directory.CreateDirectory (Environment.GetEnvironmentVariable ("GAME_DATA") ?? "PlayerData").FullName; }
		}
		/// <summary>
		/// In Unity, dataPath is the game's own data folder, apart from persistentDataPath. Here
		/// both give the same folder.
		/// </summary>
		public static string dataPath { get { return persistentDataPath; } }

		/// <summary>
		/// Unity closes the player here, but this stub only logs the call. OpenURL likewise only
		/// logs, where Unity opens the address.
		/// </summary>
		public static void Quit () { Debug.Log ("Application.Quit"); }
		public static void OpenURL (string url) { Debug.Log ("Application.OpenURL " + url); }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		public static bool GetKey (KeyCode key) { return pressed.Contains (key); }
		public static float GetAxis (string axisName) { return axes.TryGetValue (axisName, out var v) ? v : 0; }
	}

	/// <summary>Int preferences, kept in PlayerPrefs.json in the data folder.</summary>
	public static class PlayerPrefs
	{
		static SortedDictionary<string, int> values;
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		public static SortedDictionary<string, int> All ()
		{
			return values ??= File.Exists (FilePath) ? JsonUtility.FromJson<SortedDictionary<string, int>> (File.ReadAllText (FilePath)) : new SortedDictionary<string, int> ();
		}

		public static int GetInt (string key) { return All ().TryGetValue (key, out var v) ? v : 0; }
		/// <summary>
		/// This stub writes the file on every SetInt, where Unity keeps changes in memory until
		/// Save or quit.
		/// </summary>
		public static void SetInt (string key, int value) { All ()[key] = value; Save (); }
		public static void Save () { File.WriteAllText (FilePath, JsonUtility.ToJson (All ())); }
	}

	/// <summary>A bundle file is a text file with one scene path a line.</summary>
	public class AssetBundle : Object
	{
		static readonly List<AssetBundle> loaded = new List<AssetBundle> ();
		string[] scenePaths = new string[0];

		public string[] GetAllScenePaths () { return scenePaths; }
		public void Unload (bool unloadAllLoadedObjects) { loaded.Remove (this); }
		internal static bool Lists (string scene) { return loaded.Any (b => b.scenePaths.Any (p => Path.GetFileNameWithoutExtension (p) == scene)); }

		public static AssetBundleCreateRequest LoadFromFileAsync (string path)
		{
			// The request is finished at once with progress 1, where Unity loads the bundle over
			// later frames.
			var request = new AssetBundleCreateRequest { progress = 1, isDone = true };
			if (File.Exists (path)) {
				request.assetBundle = new AssetBundle { name = Path.GetFileName (path), scenePaths = File.ReadAllLines (path).Where (l => l.Trim () != "").ToArray () };
				loaded.Add (request.assetBundle);
			}
			return request;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle;
	}

	public static class JsonUtility
	{
		static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
		public static string ToJson (object obj) { return System.Text.Json.JsonSerializer.Serialize (obj, obj.GetType (), options); }
		public static T FromJson<T> (string json) { return System.Text.Json.JsonSerializer.Deserialize<T> (json, options); }
	}
}
