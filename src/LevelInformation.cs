/*
 * Serializable inspector data for each level: objects, ordered objectives, optional time limit,
 * time-graded rewards and level-end sounds.
 */
using UnityEngine;

[System.Serializable]
public class Level_Data
{
	public GameObject LevelObject;

	public Transform SpawnPoint;

	/// <summary>
	/// Objectives are walked in order; each Instruction is shown and FinishPoints are swapped as
	/// objectives complete.
	/// </summary>
	public Objectives_Info[] Objectives;

	//Level Time
	[Header("Level Time")]
	[Tooltip("Level Time will not be considered if this field is unchecked.")]
	public bool isTimeBased;

	[Range (0, 60)]
	public int Minutes;

	/// <summary>
	/// The limit is Minutes*60+Seconds, so 1 and 30 give 90 seconds.
	/// </summary>
	[Range (10, 60)]
	public int Seconds;

	//Level Reward
	[Header("Level Reward")]
	public bool GiveReward;

	public Reward_Data[] RewardLevels;
}

[System.Serializable]
public class Objectives_Info
{
	[Tooltip("FinishPoint field is optional. This object will be deactivated upon objective completion.")]
	public GameObject FinishPoint;

	[Multiline]
	public string Instruction;
}

[System.Serializable]
public class Reward_Data
{
	/// <summary>
	/// Matched against remaining time as a whole percent of the limit, so 45 of 90 seconds is 50.
	/// </summary>
	[Header("Time Range")]
	[Range (1, 100)]
	public int MinTime;
	
	[Range (1, 100)]
	public int MaxTime;

	[Header("Reward Type")]
	public Reward_Info[] RewardInfo;
}

[System.Serializable]
public class Reward_Info
{
	public RewardTypes RewardType;

	public int RewardAmount;
}

[System.Serializable]
public class SFX_Objects
{
	public GameObject[] BGMusicLoops;

	public AudioClip LevelCompleteSFX;

	public AudioClip LevelFailedSFX;

	public GameObject CountDown;
}
