// The PPTG scenes as the Unity build holds them: the main menu, the level picker and the
// gameplay scene with its 13 levels.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;
using static Kit;

/// <summary>
/// Builds the three PPTG scenes. The Vehicles table of kind letters drives each level: Mission
/// turns it into the objective text that both the level picker and the gameplay levels use.
/// GamePlay builds one vehicle per letter and one objective trigger more than that. MainMenu and
/// LevelSelection wire buttons to PPTG_MainMenu and PPTG_LevelSelection actions. GamePlay gives
/// PPTG_GameManager and PPTG_UIManager their cameras, clips, screens and 13 PPTG_LevelStats.
/// </summary>
public static class PptgScenes
{
	// Each level's vehicles in order: c car, b bike, a airplane; it has one objective more.
	static readonly string[] Vehicles = { "c", "b", "a", "cb", "c", "bc", "ca", "c", "b", "ac", "cb", "bca", "a" };
	/// <summary>
	/// Story text for each level, at the same index as Vehicles.
	/// </summary>
	static readonly string[] Stories = {
		"The city needs a driver. Take the car out for your first job.",
		"Traffic is jammed. Only a bike can get through the streets.",
		"A parcel must cross the bay. Fly the airplane to the drop points.",
		"Deliver the keys by car, then ride the bike to the market.",
		"The mayor is late. Drive him across town.",
		"Ride to the garage and bring the repaired car back.",
		"Drive to the airfield and fly the medicine to the island.",
		"A night run through the old town. Mind the clock.",
		"The bridge is closed. Take the bike along the river.",
		"Fly to the coast, then drive the last mile.",
		"Drive to the stadium, then race the bike to the gate.",
		"Ride, drive and fly: the festival needs all three.",
		"One last flight over the whole city."
	};

	public static void Register ()
	{
		Engine.Register ("PPTG_MainMenu", MainMenu);
		Engine.Register ("PPTG_LevelSelection", LevelSelection);
		Engine.Register ("PPTG_GamePlay", GamePlay);
	}

	/// <summary>
	/// Counts one checkpoint more than the level has vehicles and lists the vehicle kinds in order.
	/// For example, index 11 ("bca") gives "Reach 4 checkpoints by bike, then car, then airplane."
	/// </summary>
	static string Mission (int level)
	{
		return "Reach " + (Vehicles[level].Length + 1) + " checkpoints by " + string.Join (", then ", Vehicles[level].Select (Kind)) + ".";
	}

	/// <summary>
	/// Any letter other than c or b reads as airplane.
	/// </summary>
	static string Kind (char kind)
	{
		return kind == 'c' ? "car" : kind == 'b' ? "bike" : "airplane";
	}

	static void MainMenu ()
	{
		var canvas = Go ("Canvas");
		var menu = Go ("MainMenu", canvas).AddComponent<PPTG_MainMenu> ();
		// The menu's AudioSource sits on the same object as PPTG_MainMenu, next to its Click clip.
		Audio (menu.gameObject);
		menu.clickSound = Clip ("Click");
		menu.cashText = Txt ("CashText", canvas);
		menu.LoadingDailog = Txt ("LoadingDialog", canvas, "Loading...", false).transform;
		Btn ("PlayButton", canvas, menu.PlayButton);
		Btn ("FreePointsButton", canvas, menu.ShowRewardedVideoForCash);
		Btn ("RemoveAdsButton", canvas, menu.RemoveAds);
		Btn ("RestoreButton", canvas, menu.Restore);
		Btn ("MoreGamesButton", canvas, menu.MoreGames);
		Btn ("RateUsButton", canvas, menu.RateUs);
		Btn ("QuitButton", canvas, menu.QuitGame);
	}

	static void LevelSelection ()
	{
		var canvas = Go ("Canvas");
		var picker = Go ("LevelSelection", canvas).AddComponent<PPTG_LevelSelection> ();
		Audio (picker.gameObject);
		picker.clickSound = Clip ("Click");
		// The level buttons are an empty array rather than null.
		picker.levelBtns = new Button[0];
		picker.cashText = Txt ("CashText", canvas);
		picker.levelImgComponent = Img ("LevelImage", canvas);
		Txt ("objHeader", canvas, "OBJECTIVE");
		picker.objTextComponent = Txt ("ObjectiveText", canvas);
		picker.levelTxtComponent = Txt ("LevelText", canvas);
		picker.lockedImg = Img ("LockedImage", canvas, "Lock").gameObject;
		picker.unlockLevelBtn = Btn ("UnlockButton", canvas, picker.UnlockLevelViaCash).gameObject;
		Txt ("UnlockText", picker.unlockLevelBtn);
		picker.playLevelBtn = Btn ("PlayButton", canvas, picker.PlayGame).gameObject;
		picker.leftBtn = Btn ("LeftButton", canvas, picker.PrevLevel);
		picker.rightBtn = Btn ("RightButton", canvas, picker.NextLevel);
		Btn ("BackButton", canvas, picker.BackToMenu);
		Btn ("FreePointsButton", canvas, picker.ShowRewardedVideoFoCash);
		Btn ("RemoveAdsButton", canvas, picker.RemoveAds);
		picker.notEnoughCashTxt = Txt ("NotEnoughPoints", canvas, "Not enough points!", false).gameObject;
		picker.LoadingDailog = Txt ("LoadingDialog", canvas, "Loading...", false).transform;
		// Three 13-entry arrays, filled in the loop by level index.
		picker.levelSprites = new Sprite[13];
		picker.objectivesString = new string[13];
		picker.levelUnlockPrice = new int[13];
		for (int i = 0; i < 13; i++) {
			picker.levelSprites[i] = Sprite ("Level" + (i + 1));
			picker.objectivesString[i] = Mission (i);
			// Unlock prices grow by 250 per level: level 1 costs 0 and level 13 costs 3000.
			picker.levelUnlockPrice[i] = 250 * i;
		}
	}

	static void GamePlay ()
	{
		var manager = Go ("GameManager").AddComponent<PPTG_GameManager> ();
		var timer = manager.timerScript_Ref = manager.gameObject.AddComponent<PPTG_LevelTimer> ();
		var ui = manager.uiMan_Ref = Go ("UIManager").AddComponent<PPTG_UIManager> ();
		Audio (ui.gameObject);
		ui.clickAudio = Clip ("Click");
		ui.tickTextAudio = Clip ("Tick");
		ui.gameWinAudio = Clip ("Win");
		ui.gameLoseAudio = Clip ("Lose");
		ui.blastSFX = Clip ("Blast");
		// All three vehicle cameras sit on inactive objects.
		ui.rcc_cam = Go ("CarCamera", null, false).AddComponent<RCC_Camera> ();
		ui.bike_cam = Go ("BikeCamera", null, false).AddComponent<BikeCamera> ();
		ui.airplane_cam = Go ("AirplaneCamera", null, false).AddComponent<AutoCam> ();
		var canvas = manager.myMainCanvas = Go ("MainCanvas");
		var music = Audio (canvas);
		// The canvas's AudioSource is disabled. It and the Music object's source together make up
		// stopAudios.
		music.enabled = false;
		ui.stopAudios = new[] { music, Audio (Go ("Music")) };
		timer.timerText = Txt ("TimerText", canvas, "00:00");
		// Index 0 holds the car controls, 1 the bike controls and 2 the airplane controls, and all
		// three start hidden.
		ui.controlsCanvas = new[] { Go ("CarControls", canvas, false), Go ("BikeControls", canvas, false), Go ("AirplaneControls", canvas, false) };
		ui.parkingFillImg = Img ("ParkingFill", canvas);
		ui.refuelFillImg = Img ("RefuelFill", canvas);
		Btn ("PauseButton", canvas, ui.OnPause);
		ui.pauseScreen = Go ("PauseScreen", canvas, false);
		Btn ("ResumeButton", ui.pauseScreen, ui.OnResume);
		Btn ("RestartButton", ui.pauseScreen, ui.OnRestart);
		Btn ("HomeButton", ui.pauseScreen, ui.GotoHome);
		ui.storyScreen = Go ("StoryScreen", canvas, false);
		// The story and mission text boxes are hidden on their own as well as inside their hidden
		// screens.
		ui.storyTxtBox = Txt ("StoryText", ui.storyScreen, "", false);
		Btn ("CloseStoryButton", ui.storyScreen, ui.CloseStoryInstructions);
		ui.missionInstructionScreen = Go ("MissionScreen", canvas, false);
		ui.missionTxtBox = Txt ("MissionText", ui.missionInstructionScreen, "", false);
		Btn ("CloseMissionButton", ui.missionInstructionScreen, ui.CloseMissionInstructions);
		ui.loadingScreen = Txt ("LoadingScreen", canvas, "Loading...", false).gameObject;
		ui.gameWinScreen = Go ("WinScreen", canvas, false);
		ui.winRewardTxt = Txt ("WinRewardText", ui.gameWinScreen);
		ui.nextLevelBtn = Btn ("NextLevelButton", ui.gameWinScreen, ui.NextLevel).gameObject;
		ui.gameLoseScreen = Go ("LoseScreen", canvas, false);
		Btn ("RetryButton", ui.gameLoseScreen, ui.OnRestart);
		ui.gameCompleteScreen = Txt ("CompleteScreen", canvas, "All levels complete!", false).gameObject;
		ui.carAudios = new AudioSource[0];

		var levels = Go ("Levels");
		manager.levels = new PPTG_LevelStats[13];
		for (int i = 0; i < 13; i++) {
			var stats = manager.levels[i] = Go ("Level" + (i + 1), levels, false).AddComponent<PPTG_LevelStats> ();
			stats.storyTxt = Stories[i];
			stats.missionTxt = Mission (i);
			// Across levels 1 to 13, points run from 100 to 700 in steps of 50 and time from 60 to
			// 180 seconds in steps of 10.
			stats.levelPoints = 100 + 50 * i;
			stats.levelTime = 60 + 10 * i;
			stats.LevelVehicles = new GameObject[Vehicles[i].Length];
			for (int v = 0; v < stats.LevelVehicles.Length; v++)
				stats.LevelVehicles[v] = Vehicle (Vehicles[i][v], stats.gameObject, v);
			// A level has one objective more than it has vehicles.
			stats.LevelObjectives = new Transform[Vehicles[i].Length + 1];
			for (int o = 0; o < stats.LevelObjectives.Length; o++) {
				var objective = Go ("Objective" + (o + 1), stats.gameObject, false);
				// Objective o sits 20 × o along x and 120 × (o + 1) along z, so the third
				// objective is at (40, 0, 360).
				objective.transform.position = At (20 * o, 0, 120 * (o + 1));
				objective.AddComponent<Collider> ();
				objective.AddComponent<PPTG_CheckObjective> ();
				stats.LevelObjectives[o] = objective.transform;
			}
		}
	}

	/// <summary>
	/// The name is the kind with a capital letter: Car, Bike or Airplane. Each vehicle starts
	/// inactive, tagged Player, 10 × index along x. A car's controller and AudioSource are off. A
	/// bike gets six AudioSources, one for each bikeSounds slot. An airplane gets a Fuselage child,
	/// a kinematic body and both controllers switched off.
	/// </summary>
	static GameObject Vehicle (char kind, GameObject level, int index)
	{
		var vehicle = Go (char.ToUpper (Kind (kind)[0]) + Kind (kind).Substring (1), level, false, "Player");
		vehicle.transform.position = At (10 * index, 0, 0);
		vehicle.AddComponent<Collider> ();
		var body = vehicle.AddComponent<Rigidbody> ();
		if (kind == 'c') {
			vehicle.AddComponent<RCC_CarControllerV3> ().enabled = false;
			Audio (vehicle).enabled = false;
		} else if (kind == 'b') {
			var bike = vehicle.AddComponent<BikeControl> ().bikeSounds;
			bike.nitro = Audio (vehicle); bike.lowCrash = Audio (vehicle); bike.LowEngine = Audio (vehicle);
			bike.IdleEngine = Audio (vehicle); bike.HighEngine = Audio (vehicle); bike.switchGear = Audio (vehicle);
		} else {
			Go ("Fuselage", vehicle);
			body.isKinematic = true;
			vehicle.AddComponent<AeroplaneController> ().enabled = false;
			vehicle.AddComponent<AeroplaneUserControl4Axis> ().enabled = false;
		}
		return vehicle;
	}
}
