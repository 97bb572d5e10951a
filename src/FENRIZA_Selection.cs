/*
 * Runs the mode selection menu: unlocks the challenge button from a saved flag, shows the
 * instruction box for two seconds and loads the level selection, challenge or main menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FENRIZA_Selection : MonoBehaviour {

	public GameObject lockOnChallenges;
	public GameObject challengeBtn;
	public GameObject instructionBox;

	// Use this for initialization
	void Start () 
	{
		// Challenges stay locked unless FENRIZA_Enable is exactly 1; a missing key reads as 0.
		if (PlayerPrefs.GetInt ("FENRIZA_Enable") == 1)
		{
			lockOnChallenges.SetActive (false);
			challengeBtn.GetComponent<Button> ().interactable = true;
		}
	}

	public void InsBoxActive()
	{
		instructionBox.SetActive (true);
		// Each call starts its own timer, so a second call within two seconds can still be hidden
		// by the first call's timer.
		StartCoroutine (InsBoxHide ());
	}

	IEnumerator InsBoxHide()
	{
		yield return new WaitForSeconds (2);
		instructionBox.SetActive (false);
	}

	public void LevelMode()
	{
		SceneManager.LoadScene ("FENRIZA_LevelSelection");
	}

	public void ChallengeMode()
	{
		SceneManager.LoadScene ("FENRIZA_ChallengeScene");
	}

	public void Back()
	{
		SceneManager.LoadScene ("FENRIZA_MainMenu");
	}
}
