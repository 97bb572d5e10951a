/*
 * Turns the result screens, dialogs and control panels on, puts a level's text into the dialog
 * box, and stops or mutes sounds. It keeps no state of its own beyond the inspector references,
 * and PlayVehicleSound reads the active vehicle from PCT_GameManager.instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screens, dialogs and sounds of the PCT levels. levelDialogs holds one text per level.
/// </summary>
public class PCT_UIManager : MonoBehaviour {

	public GameObject levelClearedScreen;
	public GameObject levelFailedScreen;
	public GameObject firstLevelDialog;
	public GameObject dialogBox;
	public Text dialogText;
	public string[] levelDialogs;
	public AudioSource ambienceSound;
	public GameObject carControls;
	public GameObject shipControls;

	public void ShowLevelClearedScreen () {
		levelClearedScreen.SetActive (true);
	}

	public void ShowLevelFailedScreen () {
		levelFailedScreen.SetActive (true);
	}

	public void FirstLevelDialog () {
		firstLevelDialog.SetActive (true);
	}

	public void WriteInDialog (int level) {
		dialogBox.SetActive (true);
		// level indexes levelDialogs directly, so it counts from 0 and must be below the array
		// length, or the lookup throws IndexOutOfRangeException.
		dialogText.text = levelDialogs [level];
	}

	public void StopAmbienceSound () {
		ambienceSound.Stop ();
	}

	public void PlayVehicleSound () {
		// Passing false unmutes every active AudioSource on the active vehicle and on its
		// children.
		StopResumeVehicleSounds (PCT_GameManager.instance.activeVehicle, false);
	}

	public void ActivateShipControls () {
		shipControls.SetActive (true);
		carControls.SetActive (false);
	}

	public void StopResumeVehicleSounds (GameObject vehicle, bool stop) {
		foreach (AudioSource vehicleAudio in vehicle.GetComponentsInChildren<AudioSource> ()) {
			vehicleAudio.mute = stop;
		}
	}
}
