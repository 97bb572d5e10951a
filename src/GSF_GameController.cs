using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using GameAnalyticsSDK;

/// <summary>
/// Runs one level: objectives in order, optional countdown, vehicle and minimap setup, and the win
/// or lose flow. Level numbers are 1-based, so Levels[Current - 1] is the current level.
/// </summary>
public class GSF_GameController : MonoBehaviour
{	
	[Header("Scene Selection")]
	public Scenes PreviousScene;

	public Scenes NextScene;

	[Header("Main Player", order = 1)]
	public GameObject[] Players;

	[Header("Game Dialogues")]
	public Game_Dialogues Game_Elements;

	[Header("SFX Objects")]
	public SFX_Objects SFX_Elements;
	
	public Level_Data[] Levels;

	//Level Information
	[Header("Level End Delay")]
	public float GameWinDelay;

	public float GameLooseDelay;

	[Header("Ad Sequence ID")]
	public int SequenceID;

	
	///////Variables used in the game///////
	GameObject PlayerMain;

	GameObject AudioSource_Parent;

	GameObject FX_AudioSource;

	[HideInInspector]
	public bool TimerPaused;

	int Current;

	int FinishCount;

	bool isTimerEnabled;

	AsyncOperation loadScene;

	int Rewardamount;

	[Header("Level Information")]
	public int PlayableLevels = 11;

	public int ObjectivesLeft;

	[Range(1, 11)]
	[Header("Debug Values")]
	public int StartLevel = 1;

	//Level Time
	public float LevelTime;

	public GameObject mCanvasCar;
	public GameObject mCanvasBike;
	public GameObject mCanvasShip;

	public GameObject mCamCar;
	public GameObject mCamBike;
	public GameObject mcamShip;

	public GameObject seaAmbiance;
	public GameObject cityAmbiance;

	public GameObject miniMap;
	public GameObject challengeMap;
	public GameObject shipMap;

	public GameObject radio;

	public int levelForGA;

	public GameObject CamAnim;

	int reward;
	float TimePerct;
	/// <summary>
	/// The new object is not passed back through obj; Start finds it by name afterwards. A scene
	/// object named SFXController must exist.
	/// </summary>
	private void InitializeAudio(GameObject obj, string name)
	{
		AudioSource_Parent = GameObject.Find ("SFXController");
		
		obj = new GameObject (name);
		obj.transform.position = AudioSource_Parent.transform.position;
		obj.transform.rotation = AudioSource_Parent.transform.rotation;
		obj.transform.parent = AudioSource_Parent.transform;
		obj.AddComponent<AudioSource> ();
		obj.GetComponent<AudioSource> ().priority = 128;
		obj.GetComponent<AudioSource> ().volume = 0.6f;
	}
	public void ActivateLevelVehicle(){
		// Keyed on Current from 1 to 11; any other value starts no vehicle. Levels 5 and 11 also
		// swap city ambiance for sea and turn the radio off.
		switch (Current) {
		case 1:
			StartCoroutine (StartObjectAfter (4, mCanvasBike, mCamBike));
			break;
		case 2:
			StartCoroutine (StartObjectAfter (4, mCanvasCar, mCamCar));
			break;
		case 3:
			StartCoroutine (StartObjectAfter (4, mCanvasCar, mCamCar));
			break;
		case 4:
			StartCoroutine (StartObjectAfter (4, mCanvasCar, mCamCar));
			break;
		case 5:
			cityAmbiance.SetActive(false);
			seaAmbiance.SetActive(true);
			radio.SetActive (false);
			StartCoroutine (StartObjectAfter (4, mCanvasShip, mcamShip));
			break;
		case 6:
			StartCoroutine (StartObjectAfter (4, mCanvasCar, mCamCar));
			break;
		case 7:
			StartCoroutine (StartObjectAfter (4, mCanvasCar, mCamCar));
			break;
		case 8:
			StartCoroutine (StartObjectAfter (4, mCanvasCar, mCamCar));
			break;
		case 9:
			StartCoroutine (StartObjectAfter (4, mCanvasBike, mCamBike));
			break;
		case 10:
			StartCoroutine (StartObjectAfter (4, mCanvasCar, mCamCar));
			break;
		case 11:
			cityAmbiance.SetActive(false);
			seaAmbiance.SetActive(true);
			radio.SetActive (false);
			StartCoroutine (StartObjectAfter (4, mCanvasShip, mcamShip));
			break;
		}
	}
	/// <summary>
	/// Waits, fades in over 1 second, then 2 seconds later replaces CamAnim with both given objects
	/// before fading out. WaitForSeconds uses scaled time, so this stalls while timeScale is 0.
	/// </summary>
	IEnumerator StartObjectAfter(float time, GameObject canvas, GameObject cam){
		yield return new WaitForSeconds (time);
		Fader.Instance.FadeIn (1);
		yield return new WaitForSeconds (2);
		CamAnim.SetActive (false);
		canvas.SetActive (true);
		cam.SetActive (true);
		// Levels 9 and 10 use challengeMap and level 11 uses shipMap; every other level keeps
		// miniMap.
		if(GameManager.Instance.CurrentLevel == 9 || GameManager.Instance.CurrentLevel == 10){
			miniMap.SetActive (false);
			challengeMap.SetActive (true);
		}else if(GameManager.Instance.CurrentLevel == 11){
			miniMap.SetActive (false);
			shipMap.SetActive (true);
		}
		yield return new WaitForSeconds (0.5f);
		Fader.Instance.FadeOut (1);
	}

	void Start ()
	{	/////Trigger when the scene is loaded/////	

		//Initially enable all objects and play time
		GameManager.Instance.GameStatus = null;
		// The previous level ends with timeScale 0 and pausing leaves audio paused, so both are
		// reset on every scene load, along with GameStatus above.
		Time.timeScale = 1;
		AudioListener.pause = false;
		// CurrentLevel must be between 1 and Levels.Length, or every Levels[Current - 1] access
		// throws.
		Current = GameManager.Instance.CurrentLevel;
		StartLevel = GameManager.Instance.CurrentLevel;

		//Check if time is enabled for a specific level
		if (Levels[Current - 1].isTimeBased)
		{
			isTimerEnabled = true;
			Game_Elements.Timer.SetActive (true);
		}

		else if (!Levels[Current - 1].isTimeBased)
		{
			isTimerEnabled = false;
			Game_Elements.Timer.SetActive (false);

		}

		//Initialize Game and Keep Reference of existing
		//instances in a new instance
		if(!GameManager.Instance.Initialized) InitializeGame ();

		//// Vehicle Select ////
		ActivateLevelVehicle();
		//Intialize this particular level
		InitializeLevel ();
		
		/////Create seperate audio sources for player and fx/////
		InitializeAudio (FX_AudioSource, "FX_AudioSource");

		/////Obtain references to the created audio sources/////	
		FX_AudioSource = GameObject.Find ("FX_AudioSource");

		//Enable level gameobjects
		ActivateLevel ();

		//Enable finish point for the first objective
		if(Levels[Current - 1].Objectives.Length > 0) ActivateFinishPoint ();
		// By here ActivateLevel has set LevelTime and the objective count. The first GameTimer
		// call happens immediately and depends on both.
		CamAnim.SetActive (true);
		if(isTimerEnabled)
		InvokeRepeating ("GameTimer", 0, 1);
		

	}

	/// <summary>
	/// Start calls this only while GameManager.Instance.Initialized is false, so saved progress is
	/// loaded once, not on every retry.
	/// </summary>
	void InitializeGame ()
	{	///////Set this section to all defaults. Initialize
		//Save system.///////

		//Create new instance for saving the game
		SaveData.Instance = new SaveData ();

		//Load progrees
		GSF_SaveLoad.LoadProgress ();
		//End Load System

		//Set the game initialized and game status flags
		GameManager.Instance.Initialized = true;
	}

	/// <summary>
	/// Must run before ActivateFinishPoint: it hides every finish point so only the current one is
	/// shown afterwards. Empty Players or Objectives only log errors.
	/// </summary>
	void InitializeLevel ()
	{	///////Put your code here which will be initialized
		//on every rake and every level.///////	
	Time.timeScale = 1;
		//Disable level animations
		Game_Elements.LevelComplete.SetActive (false);
		Game_Elements.FinalComplete.SetActive (false);
		Game_Elements.LevelFailed.SetActive (false);
		Game_Elements.GameExit.SetActive (false);
		Game_Elements.LoadingScreen.SetActive (false);
		Game_Elements.PauseMenu.SetActive (false);
		Game_Elements.HelpScreen.SetActive (false);
		//Check Players Array

		//Players defined
		if (Players.Length > 0)
		{
			for (int i = 0; i < Players.Length; i ++)
			{
			}
		}

		//Players array empty
		else if (Players.Length == 0)
		{
			Debug.LogError ("No Players have been assigned in the inspector !");
		}

		//Check objects in the cycle
		//Objectives defined
		if (Levels[Current - 1].Objectives.Length > 0)
		{
			// Only an empty Instruction warns; a null one passes silently.
			for (int i = 0; i < Levels[Current - 1].Objectives.Length; i ++)
			{
				//Disable all finish points for this level
				if (Levels[Current - 1].Objectives[i].FinishPoint != null) Levels[Current - 1].Objectives[i].FinishPoint.SetActive (false);

				//Instruction not defined
				if (Levels[Current - 1].Objectives[i].Instruction == string.Empty)
				Debug.LogWarning ("Please write insctruction for Level->" +  GameManager.Instance.CurrentLevel + " Objective->" + (i + 1) + " in the inspector !");

			}

		}

		//Objectives array empty
		else if (Levels[Current - 1].Objectives.Length == 0)
		{
			Debug.LogError ("No Objectives have been defined in the inspector !");
		}

		//Check rewards array

		//No reward defined
		if (Levels[Current - 1].GiveReward && Levels[Current - 1].RewardLevels.Length == 0) 
			Debug.LogError ("No Rewards have been defined in the inspector !");
}
	void SpawnPlayer ()
	{	///////Put your code here which will spawn the player
		//object based on user choice from the select player
		//choice///////	
		
		//Player array index OK
		if (Players.Length > 0 && Players.Length >= (GameManager.Instance.CurrentPlayer + 1))
		{
			// CurrentPlayer is 0-based; the check above keeps it below Players.Length.
			this.Players [GameManager.Instance.CurrentPlayer].SetActive (true);
			
			this.PlayerMain = Players [GameManager.Instance.CurrentPlayer];
			PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
			PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;
		}

		//Player array index error
		else if (Players.Length < (GameManager.Instance.CurrentPlayer + 1) && Players.Length != 0)
		{
			Debug.LogError ("Player->" +  (GameManager.Instance.CurrentPlayer + 1) + " has not been assigned in the inspector !");
		}

	}

	void ActivateLevel ()
	{	
		Levels[Current - 1].LevelObject.SetActive (true);

		//Set objectives count in GameManager
		GameManager.Instance.Objectives = Levels[Current - 1].Objectives.Length;
		// LevelTime below is in seconds, so 2 minutes 30 seconds gives 150.
		ObjectivesLeft = GameManager.Instance.Objectives;

		//Set counter to game level time
		LevelTime = ((Levels[Current - 1].Minutes * 60) + Levels[Current - 1].Seconds);
		// Event names use Current + 1, so level 3 reports "PSTG_Level 4 Started".
		levelForGA = Current + 1;
		///// Tracking level start /////

		//Logs the start of the specified progression to the GameAnalytics servers.
		GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "PSTG_Level " + levelForGA +" Started");
	}

	/// <summary>
	/// FinishCount is the number of instructions shown so far. At 0 it shows the first objective,
	/// at Objectives.Length it only hides the last, and otherwise it moves from the previous
	/// objective to the next.
	/// </summary>
	void ActivateFinishPoint ()
	{	///////Disable previous finish point///////
		if (FindObjectOfType<RCC_Camera> () != null) { FindObjectOfType<RCC_Camera> ().playerCar = null; }

		if (FinishCount == 0)
		{
		//Enable first finish point
		if (Levels[Current - 1].Objectives[FinishCount].FinishPoint != null) Levels[Current - 1].Objectives[FinishCount].FinishPoint.SetActive (true);
		// ShowInstruction advances FinishCount, so it must come after the finish point for the
		// current index is set.
		ShowInstruction ();
		}	
		//If its the last objective. No more finish points left - > Remove last finish point
		else if (FinishCount == Levels[Current - 1].Objectives.Length)
		{
		if (Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint != null) Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint.SetActive (false);
		}

		//Enable relevant finish points
		else 
		{
			//Remove last finish point
			if (Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint != null) Levels[Current - 1].Objectives[FinishCount - 1].FinishPoint.SetActive (false);


			//Enable next finish point
			if (Levels[Current - 1].Objectives[FinishCount].FinishPoint != null) Levels[Current - 1].Objectives[FinishCount].FinishPoint.SetActive (true);
			ShowInstruction ();
		}
		/// for mini map ////
		if (FindObjectOfType<RCC_CarControllerV3> () != null) {
			// Car, bike and ship are checked in that order, and the last one present sets the
			// target. A bl_MiniMap must exist whenever any of them does.
			Debug.Log ("Map 1");
			FindObjectOfType<bl_MiniMap> ().m_Target = FindObjectOfType<RCC_CarControllerV3> ().gameObject;
		} 

		if (FindObjectOfType<BikeControl> () != null) {
			Debug.Log ("Map 2");
			FindObjectOfType<bl_MiniMap> ().m_Target = FindObjectOfType<BikeControl> ().gameObject;
		} 

		if (FindObjectOfType<FENRIZA_ShipController> () != null) {
			Debug.Log ("Map 3");
			FindObjectOfType<bl_MiniMap> ().m_Target = FindObjectOfType<FENRIZA_ShipController> ().gameObject;
		} 
	}

	/// <summary>
	/// Shows the objective at FinishCount, then advances it. It throws once FinishCount reaches
	/// Objectives.Length.
	/// </summary>
	public void ShowInstruction ()
	{	
		Game_Elements.InstructionText.text = Levels[Current - 1].Objectives[FinishCount].Instruction;
		FinishCount ++;	

	}
	
	/// <summary>
	/// InvokeRepeating follows Time.timeScale, so PauseGame also halts this. TimerPaused skips
	/// ticks without freezing the game.
	/// </summary>
	void GameTimer ()
	{	/////This method will be invoked repeatdly,
		//based on the time set.

		//Decrement Timer
		if (TimerPaused == false)
		{
			// Counts down only while the level is not lost and objectives remain. A value reaching
			// 0 is still decremented on the next tick if neither condition changed.
			if (LevelTime >= 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0) LevelTime--;
			
			// Whole seconds are split for display: 75 becomes "01:15".
			int minutes = (int)LevelTime / 60;
			int seconds = (int)LevelTime % 60;

			Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minutes, seconds);

			//Countdown 
			SFX_Elements.CountDown.SetActive (true);
			// The countdown sound restarts on every tick, whatever the time left.
			SFX_Elements.CountDown.GetComponent<AudioSource>().Play ();

			if (LevelTime <= 15 && LevelTime > 0)
			{
				Game_Elements.Timer_txt.color = Color.red;

				if (GameManager.Instance.Objectives <= 0)
				{
					SFX_Elements.CountDown.SetActive (false);
				}
			}

			//Game Loose case
			else if (LevelTime == 0 && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives > 0)
			{
				// Loss fires only on the tick that lands exactly on 0 with objectives still left.
				SFX_Elements.CountDown.SetActive (false);
				GameManager.Instance.GameLoose ();
			}
		}
	}

	/// <summary>
	/// Treats GameManager.Instance.Objectives as the number of objectives still left.
	/// </summary>
	public void OnLevelCheck ()
	{	/////This method will be called when a objective 
		//has been completed.///////	
		ObjectivesLeft = GameManager.Instance.Objectives;

		/// Challenge ////
		if (GameManager.Instance.CurrentLevel == 4 && GameManager.Instance.Objectives == 2) {
			// Levels 4, 6, 7 and 8 switch from car to bike when two objectives remain.
			mCamBike.SetActive (true);
			mCanvasBike.SetActive (true);
			mCamCar.SetActive(false);
			mCanvasCar.SetActive (false);
		}
		if (GameManager.Instance.CurrentLevel == 6 && GameManager.Instance.Objectives == 2) {
			mCamBike.SetActive (true);
			mCanvasBike.SetActive (true);
			mCamCar.SetActive(false);
			mCanvasCar.SetActive (false);
		}
		if (GameManager.Instance.CurrentLevel == 7 && GameManager.Instance.Objectives == 2) {
			mCamBike.SetActive (true);
			mCanvasBike.SetActive (true);
			mCamCar.SetActive(false);
			mCanvasCar.SetActive (false);
		}
		if (GameManager.Instance.CurrentLevel == 8 && GameManager.Instance.Objectives == 2) {
			mCamBike.SetActive (true);
			mCanvasBike.SetActive (true);
			mCamCar.SetActive(false);
			mCanvasCar.SetActive (false);
		}
			//Show finish points, if objectives are complete
			if (GameManager.Instance.Objectives > 0 && GameManager.Instance.GameStatus != "Loose")
			{
				// Reached only with objectives left and no loss.
				if(Levels[Current - 1].Objectives.Length != 0)
				{
				ActivateFinishPoint ();
					if(FindObjectOfType<RCC_Camera>() != null) {FindObjectOfType<RCC_Camera>().playerCar = null;}
				else if(FindObjectOfType<BikeCamera>() != null){FindObjectOfType<BikeCamera>().target = null;}
				}
				else Debug.LogWarning ("No Objectives have been defined in the inspector !");
			}

			//Show level end animation and reward
			else if (GameManager.Instance.Objectives == 0)
			{
		
			// Engine and bike sounds are silenced before the end screen; DisableAudio stops the
			// music.
			if (GameObject.Find ("FENRIZA_EngineSFX") != null) { GameObject.Find ("FENRIZA_EngineSFX").SetActive (false); }
			if (FindObjectOfType<BikeControl> () != null) {FindObjectOfType<BikeControl> ().GetComponent<AudioSource> ().enabled = false;}
				if (GameObject.Find ("All Audio Sources") != null) {
					GameObject.Find ("All Audio Sources").SetActive (false);
				}
			DisableAudio ();
			// Zero objectives enters this branch even when GameStatus is Loose; OnLevelStatus then
			// chooses the screen by GameStatus.
			StartCoroutine (OnLevelStatus ());

			}

			//Level loose
			else if (GameManager.Instance.GameStatus == "Loose") 
			{
			DisableAudio ();
			StartCoroutine (OnLevelStatus ());
			}
		
	}

	/// <summary>
	/// Stops only the BG loops. FX_AudioSource stays active so the end sounds can still play.
	/// </summary>
	void DisableAudio ()
	{	///////Stop bg music///////
		for (int i = 0; i < SFX_Elements.BGMusicLoops.Length; i ++)
		{
			SFX_Elements.BGMusicLoops[i].SetActive (false);
		}
	}

	void GiveRewards ()
	{	/////Check the no of rewards on this level and
		//show/add them on the win screen/////

		//////////Code goes here to add rewards to the win screen/////////
		if (Levels[Current - 1].RewardLevels[Current - 1].RewardInfo.Length > 0)
		{
			//Iterate through rewards
			for (int i = 0; i < Levels[Current - 1].RewardLevels[Current - 1].RewardInfo.Length; i ++)
			{

				if (Levels[Current - 1].RewardLevels[Current - 1].RewardInfo[i].RewardType == RewardTypes.Coins)
				{
					Debug.Log ("Reward # " + i + "-> " + (Rewardamount = CalculateRewardAmount (i)) + " " + RewardTypes.Coins.ToString());
				}

				else if (Levels[Current - 1].RewardLevels[Current - 1].RewardInfo[i].RewardType == RewardTypes.Other)
				{
					Debug.Log ("Reward # " + i + "-> " + (Rewardamount = CalculateRewardAmount (i)) + " " + RewardTypes.Other.ToString());
				}
			}
		}

		//No rewards defined
		else 
			Debug.LogError ("No rewards have been defined in the inspector !");

	}

	/// <summary>
	/// CancelInvoke stops GameTimer so a countdown cannot declare a loss after the level has ended.
	/// The routine ends with timeScale 0, and the next scene's Start restores it.
	/// </summary>
	IEnumerator OnLevelStatus ()
	{	/////This method is used to call level events/////

		//Stop the timer from being invoked repeatedly

		CancelInvoke ();

		//Countdown
		SFX_Elements.CountDown.SetActive (false);

		//Level Failed
		if (GameManager.Instance.GameStatus == "Loose")
		{	
			/////Code which needs to be executed when the player loses/////
			yield return new WaitForSeconds (GameLooseDelay);
			// Levels 9 to 11 use the challenge screens instead of the regular ones.
			if (GameManager.Instance.CurrentLevel == 9 || GameManager.Instance.CurrentLevel == 10 || GameManager.Instance.CurrentLevel == 11) {
				Game_Elements.challenge_LoseScreen.SetActive(true);
			}else{
			Game_Elements.LevelFailed.SetActive (true);
			}

			//Play Level Failed SFX
			FX_AudioSource.GetComponent<AudioSource> ().PlayOneShot (SFX_Elements.LevelFailedSFX);

			///// Tracking level lose /////

			//Logs the start of the specified progression to the GameAnalytics servers.
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "PSTG_Level " + levelForGA +" Lose");


			//Show Ads
			if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
			{
				//Play Interstitial 
				if (PlayerPrefs.GetInt ("RemoveAds") == 0)
				{
					// Interstitials show only on Android or iOS while RemoveAds is 0. A missing
					// key reads as 0, so ads show by default.
					ConsoliAds.Instance.ShowInterstitial (4);
				}
			}
		}

		//Level Complete
		else
		{
			//Update level
			UpdateLevel ();

			// Progress is saved before the delay, so it is kept even if the player leaves during
			// the wait.
			yield return new WaitForSeconds (GameWinDelay);

			//Play Level Complete SFX
			FX_AudioSource.GetComponent<AudioSource> ().PlayOneShot (SFX_Elements.LevelCompleteSFX);
			FX_AudioSource.GetComponent<AudioSource> ().volume = 0.6f;
			//Level coin
			if (GameManager.Instance.CurrentLevel == 9 || GameManager.Instance.CurrentLevel == 10|| GameManager.Instance.CurrentLevel == 11) {
				// Counts challenge wins across sessions.
				PlayerPrefs.SetInt ("FENRIZA_count", PlayerPrefs.GetInt ("FENRIZA_count") + 1);
				Game_Elements.challenge_WinScreen.SetActive (true);
			} else {
				// Unlocks only when the selected level is the highest unlocked one, so replays
				// never lower it. For example, unlocked 3, selected 3 and Current 3 give unlocked
				// 4. Selecting level 8 never unlocks anything.
				if (PlayerPrefs.GetInt ("PSTG_LevelSelected") != 8 && PlayerPrefs.GetInt ("PSTG_UnlockedLevels") == PlayerPrefs.GetInt ("PSTG_LevelSelected")) {
					PlayerPrefs.SetInt ("PSTG_UnlockedLevels", Current + 1);
				}
				// Finishing level PlayableLevels shows the final screen instead of the
				// level-complete one.
				if (Current == PlayableLevels) {
					Game_Elements.FinalComplete.SetActive (true);
				} else {
					Game_Elements.LevelComplete.SetActive (true);
				}
			}
			// Winning level 6 sets FENRIZA_Enable to 1.
			if (GameManager.Instance.CurrentLevel == 6) {
				PlayerPrefs.SetInt ("FENRIZA_Enable", 1);
			}
				///// Tracking level win /////

				//Logs the start of the specified progression to the GameAnalytics servers.
			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "PSTG_Level " + levelForGA +" Win");



			//Show Ads
			if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
			{
				//Play Interstitial 
				if (PlayerPrefs.GetInt ("RemoveAds") == 0)
				{
					ConsoliAds.Instance.ShowInterstitial (3);
				}
			}
		}

		//Freeze Game
		Time.timeScale = 0;
	}

	/// <summary>
	/// TimePerct is the share of time left: 90 of 150 seconds gives 60.
	/// </summary>
	int CalculateRewardAmount (int index)
	{
		TimePerct = ((LevelTime / ((Levels[Current - 1].Minutes * 60) + Levels[Current - 1].Seconds)) * 100);

		//Calculate reward amount
		for (int i = 0; i < Levels[Current - 1].RewardLevels.Length; i ++)
		{
			//Ranges
			if ((int)TimePerct >= Levels[Current - 1].RewardLevels[i].MinTime && (int)TimePerct <= Levels[Current - 1].RewardLevels[i].MaxTime)
			{
				// Ranges are checked in order and the last match wins. With no match the previous
				// reward value is returned. RewardInfo[index] must exist in every matching range.
				reward = Levels[Current - 1].RewardLevels[i].RewardInfo [index].RewardAmount;
			}

		}
		return reward;
	}

	/// <summary>
	/// Advances only when finishing the highest level reached, and never past PlayableLevels. With
	/// Level 3, finishing level 3 saves 4, while replaying level 2 changes nothing.
	/// </summary>
	void UpdateLevel ()
	{	/////This method is used to update the latest level
		//that the player has reached./////

		//Save data

		if (Current == SaveData.Instance.Level && Current < PlayableLevels)
		{
			SaveData.Instance.Level++;
			GSF_SaveLoad.SaveProgress ();
		}
		
	}

	void ShowAds (int id)
	{
		GSF_AdsManager.ShowAdvertisement (id, "Game Play - Level : " + Current);
	}

	/////Button Methods/////
	public void PauseGame ()
	{	/////Pause the game/////
		// timeScale 0 halts GameTimer and scaled waits, and AudioListener.pause mutes all audio.
		// ResumeGame undoes both.
		ShowAds (2);

		Time.timeScale = 0;
		AudioListener.pause = true;

		//Show Ads
		if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
		{
			//Play Interstitial 
			if (PlayerPrefs.GetInt ("RemoveAds") == 0)
			{
				ConsoliAds.Instance.ShowInterstitial (2);
			}
		}

	}

	public void ResumeGame ()
	{	/////Resume the game/////	
		Time.timeScale = 1;
		AudioListener.pause = false;
	}




	public void RetryLevel ()
	{	/////Reload the level/////
		Time.timeScale = 1;

		//Play loading screen
		Game_Elements.LoadingScreen.SetActive (true);

		// Reloads the same scene with CurrentLevel unchanged, so the same level restarts.
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
	}

	public void NextLevel ()
	{	/////Load the next level/////

		//Check if this is the last level
		if (Current != PlayableLevels)
		{
			// Incremented before loading so the next scene's Start reads the new level. On the
			// last level nothing happens.
			GameManager.Instance.CurrentLevel ++;

			//Play loading screen
			Game_Elements.LoadingScreen.SetActive (true);

			// Loads by the enum member's name, which must match a scene in the build. The same
			// applies at PreviousScene.
			SceneManager.LoadScene (NextScene.ToString ());
		}
	}

	public void MainMenu ()
	{	/////Return to the main menu/////
		Time.timeScale = 1;

		//Play loading screen
		Game_Elements.LoadingScreen.SetActive (true);

		SceneManager.LoadScene (PreviousScene.ToString ());
	}

	IEnumerator Loading (string sceneName)
	{	/////This method is used to load the specified
		//scene in the background/////

		
		//Play loading screen
		Game_Elements.LoadingScreen.SetActive (true);
		
		//Load next scene again
		loadScene = SceneManager.LoadSceneAsync (sceneName);
		// Yielding the operation resumes this coroutine only after loading has finished.
		yield return loadScene;
		
	}

	public void ChallengeMenu ()
	{	
		//Play loading screen
		Game_Elements.LoadingScreen.SetActive (true);

		// This scene name must be in the build settings.
		SceneManager.LoadScene ("FENRIZA_ChallengeScene");
	}

}
