using System.IO;
using UnityEngine;

/// <summary>
/// Keeps SaveData.Instance in a file in the persistent data folder.
/// </summary>
public static class GSF_SaveLoad
{
	static string SavePath
	{
		get { return Path.Combine (Application.persistentDataPath, "GSF_SaveData.json"); }
	}

	public static void LoadProgress ()
	{
		// Before the first save there is no file, and the new SaveData keeps its defaults.
		if (File.Exists (SavePath))
			SaveData.Instance = JsonUtility.FromJson<SaveData> (File.ReadAllText (SavePath));
	}

	public static void SaveProgress ()
	{
		File.WriteAllText (SavePath, JsonUtility.ToJson (SaveData.Instance));
	}
}
