using UnityEngine;

[System.Serializable]
public class SaveData  
{	
	//Forwards the information contained in this class to another instance
	public static SaveData Instance;

	public bool RemoveAds;

	/// <summary>
	/// Highest level reached. It only rises while it is below PlayableLevels.
	/// </summary>
	public int Level = 1;

	public int Coins = 0;
}
