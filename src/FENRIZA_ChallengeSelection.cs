/*
 * Runs a level-selection menu: on start it clears any pause, loads saved progress once per
 * session, and unlocks the car and ship buttons from a stored count. Picking a level records it in
 * the GameManager and starts an async scene load. Each frame, that load's progress drives the fill
 * bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FENRIZA_ChallengeSelection : MonoBehaviour {
	[Header("Scene Selection")]
	public Scenes PreviousScene;
	public Scenes NextScene;

	[Header("UI Panels")]
	public GameObject LoadingScreen;
	public Slider FillBar;

	[Header("Level Buttons")]
	public List<Button> LevelButtons = new List<Button>();

	[Header("Settings")]
	public bool Locked;
	public GameObject lock1;
	public GameObject lock2;
	public GameObject instructionBox;
	public GameObject carBtn;
	public GameObject shipBtn;
	bool count;
	private AsyncOperation async;

	void Start() {
		FillBar.value = 0.0f;

		// Un-pause game and audio.
		Time.timeScale = 1f;
		AudioListener.pause = false;
		
		LoadingScreen.SetActive(false);
		
		// The Initialized flag means save data is created and loaded once, not every time this
		// menu scene reopens.
		if(!GameManager.Instance.Initialized) {
			InitializeGame();
		}

		// A count of 1 unlocks the car button, and 2 or more also unlocks the ship button. A
		// missing key reads as 0, which leaves both locked.
		if(PlayerPrefs.GetInt("FENRIZA_count") >= 1)
		{
			lock1.SetActive(false);
			carBtn.GetComponent<Button>().interactable = true;
		}
		if(PlayerPrefs.GetInt("FENRIZA_count") >= 2)
		{
			lock2.SetActive(false);
			shipBtn.GetComponent<Button>().interactable = true;
		}
	}

	/// <summary>
	/// Creates new save data and loads persistent data into memory.
	/// </summary>
	private void InitializeGame()
	{
		SaveData.Instance = new SaveData();
		GSF_SaveLoad.LoadProgress();
		GameManager.Instance.Initialized = true;
	}

	void Update() {

        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
           SceneManager.LoadScene(PreviousScene.ToString());
		}
		if(async != null)
		{
			FillBar.value = async.progress;

			// Unity's load progress stops at 0.9 until the scene activates, so the bar is snapped
			// to full there.
			if (async.progress >= 0.9f)
				FillBar.value = 1.0f;
		}
	}

	public void PlayLevel(int level)
	{
		GameManager.Instance.CurrentLevel = level;
		GameManager.Instance.SessionStatus = 1;
		LoadingScreen.SetActive(true);
		StartCoroutine(LevelStart());
	}

	IEnumerator LevelStart()
	{
		async = SceneManager.LoadSceneAsync(NextScene.ToString());
		LoadingScreen.SetActive(true);
		yield return async;
	}
	
	public void InstructionBox(string instruction)
	{
		instructionBox.SetActive(true);
		instructionBox.transform.GetChild(0).GetComponent<Text>().text = instruction;
		StartCoroutine(InstructionBoxHide());
	}
	
	IEnumerator InstructionBoxHide()
	{
		yield return new WaitForSeconds(2);
		instructionBox.transform.GetChild(0).GetComponent<Text>().text = " ";
		instructionBox.SetActive(false);
	}
	
	public void BackBtn()
	{
		SceneManager.LoadScene(PreviousScene.ToString());
	}
}
