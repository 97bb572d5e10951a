/*
 * Runs one level of the game as a singleton. Start reads the selected level index from
 * PlayerPrefs, and EnableLevel switches on that level's scenery, vehicles and objectives and
 * starts the timer. Each time a vehicle parks, UpdateObjective hides the finished objective, shows
 * the next one and hands control to the next vehicle through UpdateVehicle. After the last
 * objective, GameOver("win") awards donuts, unlocks the next level, shows the result screen, logs
 * analytics and may show an interstitial ad. Donuts, unlocked levels and rank flags persist in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using GameAnalyticsSDK;

public class PCT_GameManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake; parking triggers and other scripts reach the manager through it.
	/// </summary>
	public static PCT_GameManager instance;

	public GameObject vehicles;
	public GameObject mainLevels;
	public GameObject parkingSpot;

	public GameObject activeLevel;
	public GameObject activeVehicle;
	public GameObject activeParkingSpot;

	GameObject levelVehicles;



	public GameObject[] levelObj;
	public GameObject[] levelObjVehicles;
	/// <summary>
	/// These lag one objective behind activeVehicle and activeParkingSpot, and
	/// PCT_CheckParkingSpot.DelayParking uses them to place the vehicle that just parked.
	/// </summary>
	public GameObject previousVehicle;
	public GameObject previousParkingSpot;

	public RCC_Camera rcc_cam;

	public GameObject[] DummyLoadingTruck;

	public PCT_UIManager uiManager;

	public GameObject Environment;

	public float TargetTime;

	PCT_LevelTimer TimerScript;

	public GameObject DamageTxt;

	public Text AchievementText;

	/// <summary>
	/// ObjOnce blocks re-entry into UpdateObjective and becomes true again only when another
	/// objective remains, so calls after a win are ignored. VehicleOnce gates UpdateVehicle the
	/// same way.
	/// </summary>
	bool ObjOnce = true;
	bool VehicleOnce = true;
	bool lastlevelOnce = true;

	/// <summary>
	/// objCount indexes levelObj and VehicleCount indexes the children of levelVehicles. Both start
	/// at 0 and rise by one for each advanced objective.
	/// </summary>
	int objLength;
	int objCount;
	int VehicleLength;
	int VehicleCount;

	/// <summary>
	/// Counts objective advances in levels 8 and 9 and decides which child of a DummyLoadingTruck
	/// is shown.
	/// </summary>
	int rampDownCount;

	int enabledLevel;

	public Text CurrentDonutsText;

	int leveltoActivate;
	public int levelForGA;





	void Awake(){
		TimerScript = GetComponent<PCT_LevelTimer>();
		instance = this;
		// Outside the Windows editor, RCC switches to its mobile controller type. In the editor
		// the setting is left as it is.
		if (Application.platform != RuntimePlatform.WindowsEditor) {
				RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
			
		}
	}


	void Update(){
		// Reads the donut count every frame, so rewards written to PlayerPrefs show at once.
		ShowCurrentDonuts ();
	}



	void Start () {
		
		// A missing key returns 0, so the first level opens.
		leveltoActivate = PlayerPrefs.GetInt ("PCT_OpenSelectedLevel");
		print (leveltoActivate);

		EnableLevel (leveltoActivate);

	}




	void EnableLevel(int activateLevel){
		enabledLevel = activateLevel;

		// Levels above 6 use the second environment child and levels below 6 the first. Level 6
		// leaves both as they are in the scene.
		if (activateLevel > 6) {
			Environment.transform.GetChild (0).gameObject.SetActive (false);
			Environment.transform.GetChild (1).gameObject.SetActive (true);
		} else if (activateLevel < 6) {
			Environment.transform.GetChild (0).gameObject.SetActive (true);
			Environment.transform.GetChild (1).gameObject.SetActive (false);
		}

		// mainLevels, vehicles and parkingSpot each hold one child per level in level order, so
		// the same index selects all three.
		activeLevel = mainLevels.transform.GetChild (activateLevel).gameObject;
		activeLevel.SetActive (true);

		levelVehicles = vehicles.transform.GetChild (activateLevel).gameObject;
		levelVehicles.SetActive (true);

		activeVehicle = levelVehicles.transform.GetChild (0).gameObject;
		activeVehicle.transform.GetChild (0).gameObject.SetActive (true);
		previousVehicle = activeVehicle;

		// parkingSpot is replaced here by the level's own child, so the container reference is not
		// kept.
		parkingSpot =  parkingSpot.transform.GetChild (activateLevel).gameObject;
		parkingSpot.SetActive (true);
	
		activeParkingSpot =  parkingSpot.transform.GetChild (0).gameObject;
		previousParkingSpot = activeParkingSpot;

		levelObj = activeLevel.GetComponent<PCT_Objectives> ().objectives;
		// objCount is 0 at this point, so the first objective is shown.
		levelObj [objCount].SetActive (true);

		levelObjVehicles = levelVehicles.GetComponentInChildren<PCT_ObjVehicles> ().objectivesVehicles;

		// The first objective vehicle decides the control scheme: a vehicle named PCT_Ship hides
		// the RCC camera, and any other vehicle gets RCC control, zero drag and the follow camera.
		if (levelObjVehicles [0].name != "PCT_Ship") {
			activeVehicle.GetComponent<RCC_CarControllerV3> ().enabled = true;
			levelObjVehicles [0].GetComponent<RCC_CarControllerV3> ().canControl = true;
			levelObjVehicles [0].GetComponent<Rigidbody> ().drag = 0f;

			rcc_cam.SetCar (activeVehicle);	
			rcc_cam.gameObject.SetActive (true);	
			rcc_cam.GetComponent<RCC_Camera> ().enabled = true;	
		} else {
			rcc_cam.gameObject.SetActive (false);
		}

		// Per-level setup. Level 5 gets a fixed camera pose with RCC_Camera disabled, level 6
		// shows ship controls, level 8 picks a loading-truck child, and level 9 hides its first
		// level child until UpdateObjective first advances.
		if (activateLevel == 5) {
			Vector3 pos = new Vector3 (-24.8f, 14.9f, 411.6f);
			Quaternion ang =  Quaternion.Euler(18f, 62.4f, 0);
			rcc_cam.GetComponent<RCC_Camera> ().enabled = false;	
			rcc_cam.transform.position = pos;
			rcc_cam.transform.rotation = ang;
		} else if (activateLevel == 6) {
			print ("Inside Condition");

			uiManager.ActivateShipControls ();

		} else if (activateLevel == 8) {
			
			// rampDownCount is 0 when the level loads, so it becomes 1 here and child 0 of the
			// first truck is shown.
			if (rampDownCount < 2) {
				rampDownCount++;

				DummyLoadingTruck [0].transform.GetChild (0).gameObject.SetActive (true);
				DummyLoadingTruck [0].transform.GetChild (1).gameObject.SetActive (false);
			} else {
				DummyLoadingTruck [0].transform.GetChild (0).gameObject.SetActive (false);
				DummyLoadingTruck [0].transform.GetChild (1).gameObject.SetActive (true);
			}

		} else if (enabledLevel == 9) {
			activeLevel.transform.GetChild (0).gameObject.SetActive (false);

		

		}


		// Cached as the bounds for UpdateObjective and UpdateVehicle.
		objLength = levelObj.Length;
		VehicleLength = levelObjVehicles.Length;

		TargetTime = activeLevel.GetComponent<PCT_Objectives> ().levelTime;
		TimerScript.StartTimer (TargetTime);

		CheckDialog ();

		// Level 0 grants a 3-donut bonus only while PCT_FirstTimeLevel1 is 0, and the flag keeps
		// it from repeating.
		if (activateLevel == 0 && PlayerPrefs.GetInt ("PCT_FirstTimeLevel1") == 0) {
			PlayerPrefs.SetInt ("PCT_FirstTimeLevel1", 1);
			PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts") + 3);

		}



		// Levels 1, 2, 4, 6 and 8 show a rank banner the first time they open, each with its own
		// key, for example PCT_Rank4.
		if (activateLevel == 1 && PlayerPrefs.GetInt ("PCT_Rank" + activateLevel) == 0) {
			RankSlider ("Station Sergeant");
			PlayerPrefs.SetInt ("PCT_Rank" + activateLevel, 1);
		} else if (activateLevel == 2 && PlayerPrefs.GetInt ("PCT_Rank" + activateLevel) == 0) {
			RankSlider ("Deputy Transport Officer");
			PlayerPrefs.SetInt ("PCT_Rank" + activateLevel, 1);
		} else if (activateLevel == 4 && PlayerPrefs.GetInt ("PCT_Rank" + activateLevel) == 0) {
			RankSlider ("Assistant Transporter");
			PlayerPrefs.SetInt ("PCT_Rank" + activateLevel, 1);
		} else if (activateLevel == 6 && PlayerPrefs.GetInt ("PCT_Rank" + activateLevel) == 0) {
			RankSlider ("Transport Agent");
			PlayerPrefs.SetInt ("PCT_Rank" + activateLevel, 1);
		} else if (activateLevel == 8 && PlayerPrefs.GetInt ("PCT_Rank" + activateLevel) == 0) {
			RankSlider ("Chief Transport Manager");
			PlayerPrefs.SetInt ("PCT_Rank" + activateLevel, 1);
		}

		// Analytics uses a 1-based number, so level index 0 reports "PCT_Level 1 Started".
		levelForGA = activateLevel + 1;
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "PCT_Level " + levelForGA + " Started");
	}


	void RankSlider(string rank){
		AchievementText.transform.parent.gameObject.SetActive (true);
		AchievementText.text = rank;
		// The banner hides itself after 6 seconds.
		Invoke ("DisableSlider", 6);
	}

	public void DisableSlider(){
		AchievementText.transform.parent.gameObject.SetActive (false);
	}

	public void UpdateObjective(){
		

		if (ObjOnce) {
			ObjOnce = false;
			Fader.Instance.FadeOut (0.1f);
			if (activeVehicle.name != "PCT_Ship") {
				activeVehicle.GetComponent<RCC_CarControllerV3> ().StopCarSound ();
			}
			
			// For example, with three objectives the third advance makes objCount 3, which equals
			// objLength, and the level is won.
			levelObj [objCount].SetActive (false);
			objCount++;

			if (objCount < objLength) {
				previousParkingSpot = activeParkingSpot;
				activeParkingSpot = levelObj [objCount];
				activeParkingSpot.SetActive (true);

					// On level 9's first advance the hidden level child appears, vehicle child 0
					// is hidden, children 1 up to the objective-vehicle count are shown, and
					// rampDownCount restarts at 0.
					if (enabledLevel == 9) {
							if (lastlevelOnce) {
								lastlevelOnce = false;
								activeLevel.transform.GetChild (0).gameObject.SetActive (true);
								levelVehicles.transform.GetChild (0).gameObject.SetActive (false);
						for (int i = 1; i < levelObjVehicles.Length; i++) {
							levelVehicles.transform.GetChild (i).gameObject.SetActive (true);
						}
								rampDownCount = 0;

							

							} 
						
						
						// Traced from 0: advances one and two show truck child 0 (count 1, 2),
						// advances three and four show child 1 (count 3, 4), and later advances
						// hide both.
						if (rampDownCount < 2) {
								rampDownCount++;
								DummyLoadingTruck [1].transform.GetChild (0).gameObject.SetActive (true);
								DummyLoadingTruck [1].transform.GetChild (1).gameObject.SetActive (false);
						} else if (rampDownCount > 1 && rampDownCount<4){
							rampDownCount++;
							DummyLoadingTruck [1].transform.GetChild (0).gameObject.SetActive (false);
							DummyLoadingTruck [1].transform.GetChild (1).gameObject.SetActive (true);
						}else{
							DummyLoadingTruck [1].transform.GetChild (0).gameObject.SetActive (false);
							DummyLoadingTruck [1].transform.GetChild (1).gameObject.SetActive (false);
						}
					}

					// Level 8 starts this at 1 from EnableLevel. The first advance only raises it
					// to 2, and the second and third advances show truck child 1.
					if(enabledLevel == 8){
						if (rampDownCount > 1 && rampDownCount<4){
							rampDownCount++;
							DummyLoadingTruck [0].transform.GetChild (0).gameObject.SetActive (false);
							DummyLoadingTruck [0].transform.GetChild (1).gameObject.SetActive (true);
						}else{
							rampDownCount++;
						}
					}

				// Both flags reset before UpdateVehicle so that the next parking can advance
				// again.
				ObjOnce = true;
				VehicleOnce = true;
				UpdateVehicle ();
			} else {
				rampDownCount = 0;
				GameOver ("win");
			}
			
		
		}
	}


	/// <summary>
	/// Stops the timer, then handles "win" or "lose". Any other status only stops the timer.
	/// </summary>
	public void GameOver(string status){
		TimerScript.stop = true;
		if (status == "win") {
			// Donuts depend on the level index, for example 20 for index 4 and 3 for index 9.
			if (leveltoActivate == 0) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+3);
			} else if (leveltoActivate == 1) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+9);
			} else if (leveltoActivate == 2) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+12);
			} else if (leveltoActivate == 3) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+17);
			} else if (leveltoActivate == 4) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+20);
			} else if (leveltoActivate == 5) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+14);
			} else if (leveltoActivate == 6) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+9);
			} else if (leveltoActivate == 7) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+7);
			} else if (leveltoActivate == 8) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+7);
			} else if (leveltoActivate == 9) {
				PlayerPrefs.SetInt ("PCT_Donuts", PlayerPrefs.GetInt ("PCT_Donuts")+3);
			}

			uiManager.ShowLevelClearedScreen ();

			// The next level unlocks only when the finished level is the highest unlocked and is
			// not index 9. For example, unlocked 3 and played 3 gives 4, while replaying level 1
			// changes nothing.
			if (PlayerPrefs.GetInt ("PCT_UnlockedLevels") == PlayerPrefs.GetInt ("PCT_OpenSelectedLevel") && PlayerPrefs.GetInt ("PCT_OpenSelectedLevel") != 9) {
				PlayerPrefs.SetInt ("PCT_UnlockedLevels", (PlayerPrefs.GetInt ("PCT_OpenSelectedLevel") + 1));
			}

			GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "PCT_Level " + instance.levelForGA + " Win");

			// Interstitials appear only on Android or iPhone and only while RemoveAds is 0.
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
					ConsoliAds.Instance.ShowInterstitial (Placement.LEVELEND);
				}
			}
		} else if (status == "lose") {
			uiManager.ShowLevelFailedScreen ();
			GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, "PCT_Level " + instance.levelForGA + " Lose");
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
					ConsoliAds.Instance.ShowInterstitial (Placement.LEVELEND2);
				}
			}
		}
	}

	/// <summary>
	/// Hides the outgoing vehicle's arrow and activates the next vehicle. It takes child
	/// VehicleCount of levelVehicles while the bound comes from levelObjVehicles, so those children
	/// must be in objective order.
	/// </summary>
	void UpdateVehicle(){
		// The count rises before the VehicleOnce check, which keeps it in step with objCount.
		VehicleCount++;
		activeVehicle.GetComponentInChildren<PCT_ArrowLookAt> (true).gameObject.SetActive (false);

		if (VehicleOnce) {
			VehicleOnce = false;

			if (VehicleCount < VehicleLength) {
				previousVehicle = activeVehicle;
				activeVehicle = levelVehicles.transform.GetChild (VehicleCount).gameObject;

				activeVehicle.GetComponent<RCC_CarControllerV3> ().enabled = true;
				activeVehicle.GetComponent<RCC_CarControllerV3> ().canControl = true;
				activeVehicle.GetComponent<RCC_CarControllerV3> ().ResumeCarSound ();
				activeVehicle.transform.GetChild (0).gameObject.SetActive (true);
				rcc_cam.SetCar (activeVehicle);
				// Level 9's Land_Cruiser(1) and every level 4 vehicle get a fixed camera pose
				// instead of the follow camera.
				if ((enabledLevel == 9) && (activeVehicle.name == "Land_Cruiser(1)")) {
					Vector3 pos = new Vector3 (-7.97f, 2.43f, -697.98f);
					Quaternion ang = Quaternion.Euler (17.953f, -85.395f, -0.001f);
					rcc_cam.GetComponent<RCC_Camera> ().enabled = false;	
					rcc_cam.transform.position = pos;
					rcc_cam.transform.rotation = ang;
				} else if (enabledLevel == 4) {
					Vector3 pos = new Vector3 (58.7f, 2.64f, 444.05f);
					Quaternion ang = Quaternion.Euler (12.86f, 89.903f, 0);
					rcc_cam.GetComponent<RCC_Camera> ().enabled = false;	
					rcc_cam.transform.position = pos;
					rcc_cam.transform.rotation = ang;
				} else {
					rcc_cam.GetComponent<RCC_Camera> ().enabled = true;
				}
			} else {
				print ("NO More Vehicle");
			}
		}

	}

	void ShowCurrentDonuts(){
		CurrentDonutsText.text = PlayerPrefs.GetInt ("PCT_Donuts").ToString ();
	}

	public void CheckDialog(){
			// Level 0 gets its own introductory dialog, and other levels get dialog text chosen by
			// index.
			if (leveltoActivate == 0) {
			uiManager.FirstLevelDialog ();
		} else {
			uiManager.WriteInDialog (leveltoActivate);
		}
	}

	/// <summary>
	/// Clears the timer's stop flag and swaps the ambience for vehicle sound.
	/// </summary>
	public void StartTimerNow(){
		TimerScript.stop = false;
		uiManager.StopAmbienceSound ();
		uiManager.PlayVehicleSound ();
	}

	public void EnableDamageText()
	{
		DamageTxt.gameObject.SetActive(true);
		// The damage message hides itself after 1.6 seconds.
		Invoke ("DisableDamageText", 1.6f);
	}

	void DisableDamageText(){
		DamageTxt.gameObject.SetActive (false);
	}

	public void ResetCar(){
		// Vehicles without an RCC controller, such as the ship, are not reset.
		if (activeVehicle.GetComponent<RCC_CarControllerV3>() != null) {
			activeVehicle.GetComponent<RCC_CarControllerV3> ().ResetNow ();

		}
	}

	}
