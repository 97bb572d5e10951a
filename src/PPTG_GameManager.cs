using UnityEngine;

/// <summary>
/// Runs the selected PPTG level: its vehicles and their controls, its objectives in order, the
/// timer and the win once the last objective is reached.
/// </summary>
public class PPTG_GameManager : MonoBehaviour {

	public static PPTG_GameManager instance;

	public PPTG_UIManager uiMan_Ref;
	public PPTG_LevelTimer timerScript_Ref;
	public GameObject myMainCanvas;
	public PPTG_LevelStats[] levels;

	[HideInInspector] public int currentLevelNum;
	[HideInInspector] public int levelForGA;
	[HideInInspector] public PPTG_LevelStats levelStats_Ref;
	[HideInInspector] public GameObject activePlayer;
	[HideInInspector] public bool gameOver;

	int objectiveNum;

	void Awake () {
		instance = this;
	}

	void Start () {
		currentLevelNum = PlayerPrefs.GetInt ("PPTG_LevelSelected");
		levelForGA = currentLevelNum + 1;
		levelStats_Ref = levels [currentLevelNum];
		levelStats_Ref.gameObject.SetActive (true);
		ActivateVehicle (0);
		levelStats_Ref.LevelObjectives [0].gameObject.SetActive (true);
		uiMan_Ref.ShowStoryInstructions ();
	}

	void ActivateVehicle (int vehicleNum) {
		// The earlier vehicle falls silent and takes no more input, as a parked PCT vehicle does.
		if (activePlayer) {
			StopResumeVehicleSounds (activePlayer, true);
			if (activePlayer.GetComponent<RCC_CarControllerV3> () != null) {
				activePlayer.GetComponent<RCC_CarControllerV3> ().canControl = false;
				activePlayer.GetComponent<RCC_CarControllerV3> ().enabled = false;
			} else if (activePlayer.GetComponent<BikeControl> () != null) {
				activePlayer.GetComponent<BikeControl> ().activeControl = false;
			} else if (activePlayer.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneUserControl4Axis> () != null) {
				activePlayer.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneUserControl4Axis> ().enabled = false;
			}
		}
		activePlayer = levelStats_Ref.LevelVehicles [vehicleNum];
		activePlayer.SetActive (true);
		if (activePlayer.GetComponent<RCC_CarControllerV3> () != null) {
			uiMan_Ref.ActivateControls (PPTG_UIManager.Controls.car);
		} else if (activePlayer.GetComponent<BikeControl> () != null) {
			uiMan_Ref.ActivateControls (PPTG_UIManager.Controls.bike);
		} else if (activePlayer.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController> () != null) {
			uiMan_Ref.ActivateControls (PPTG_UIManager.Controls.airplane);
		}
	}

	public void StartTimerNow () {
		timerScript_Ref.StartTimer (levelStats_Ref.levelTime);
	}

	public void StopResumeVehicleSounds (GameObject vehicle, bool stop) {
		foreach (AudioSource vehicleAudio in vehicle.GetComponentsInChildren<AudioSource> ()) {
			vehicleAudio.mute = stop;
		}
	}

	/// <summary>
	/// The objective in hand is reached: shows the next one and, where the level has a next
	/// vehicle, swaps to it; the last one wins the level 2 s later.
	/// </summary>
	public void ObjectiveReached () {
		levelStats_Ref.LevelObjectives [objectiveNum].gameObject.SetActive (false);
		objectiveNum++;
		if (objectiveNum < levelStats_Ref.LevelObjectives.Length) {
			levelStats_Ref.LevelObjectives [objectiveNum].gameObject.SetActive (true);
			if (objectiveNum < levelStats_Ref.LevelVehicles.Length) {
				ActivateVehicle (objectiveNum);
			}
		} else if (!gameOver) {
			gameOver = true;
			StartCoroutine (uiMan_Ref.GameOverCalling (true, 2f));
		}
	}
}
