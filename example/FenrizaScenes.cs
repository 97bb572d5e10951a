// The FENRIZA scenes as the Unity build holds them: mode selection, level and challenge selection,
// and the gameplay scene whose GSF_GameController runs 11 levels.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Kit;

/// <summary>
/// Builds the four FENRIZA scenes out of fresh GameObjects, with one builder registered for each
/// scene name. The level picker and the challenge picker share Selection and differ only in the
/// level range they pass: 1 to 8 or 9 to 11. GamePlay first wires the GSF_GameController's UI,
/// sound and map references. It then fills all 11 Level_Data entries from the Objectives and
/// Seconds tables, which are read in step by index, and calls Vehicle, FinishPoint or Rings for
/// each objective letter. The ship camera's targets come from the ship list that this level loop
/// fills, so the loop has to run before the cameras are set up.
/// </summary>
public static class FenrizaScenes
{
	// Each level's objectives in order: c car, b bike, s ship parks at a finish point; r a ring
	// group that the next vehicle collects. Levels 9 to 11 are the challenges.
	static readonly string[] Objectives = { "b", "cc", "rc", "cbb", "s", "cbb", "cbb", "cbb", "b", "c", "s" };
	/// <summary>
	/// The time limit in seconds for each level, at the same index as in Objectives. A value of 0
	/// leaves the level untimed.
	/// </summary>
	static readonly int[] Seconds = { 0, 90, 120, 0, 0, 180, 0, 150, 60, 20, 60 };

	public static void Register ()
	{
		Engine.Register ("FENRIZA_MainMenu", MainMenu);
		// The level range decides which buttons exist, which ones start interactable, and whether
		// the lock targets are new objects or real challenge buttons.
		Engine.Register ("FENRIZA_LevelSelection", () => Selection (1, 8));
		Engine.Register ("FENRIZA_ChallengeScene", () => Selection (9, 11));
		Engine.Register ("FENRIZA_GamePlay", GamePlay);
	}

	static void MainMenu ()
	{
		var canvas = Go ("Canvas");
		var menu = Go ("Selection", canvas).AddComponent<FENRIZA_Selection> ();
		Btn ("LevelModeButton", canvas, menu.LevelMode);
		// The challenge button starts non-interactable. The lock image is built as its child, so
		// it shows and hides together with the button.
		menu.challengeBtn = Btn ("ChallengeModeButton", canvas, menu.ChallengeMode, false).gameObject;
		menu.lockOnChallenges = Img ("ChallengeLock", menu.challengeBtn, "Lock").gameObject;
		Btn ("InfoButton", canvas, menu.InsBoxActive);
		// The hint box starts hidden. InsBoxActive is the info button's action, and both are
		// handed to FENRIZA_Selection.
		menu.instructionBox = Txt ("InstructionBox", canvas, "Finish level 6 to open the challenges.", false).gameObject;
		Btn ("BackButton", canvas, menu.Back);
	}

	static void Selection (int first, int last)
	{
		var canvas = Go ("Canvas");
		var selection = Go ("Selection", canvas).AddComponent<FENRIZA_ChallengeSelection> ();
		selection.PreviousScene = Scenes.FENRIZA_MainMenu;
		selection.NextScene = Scenes.FENRIZA_GamePlay;
		for (int level = first; level <= last; level++) {
			// A copy made on each pass. In a C# for loop, lambdas share the single loop variable,
			// so without this copy every button would call PlayLevel with the value left after the
			// loop: 9 for the level picker and 12 for the challenge picker.
			int chosen = level;
			// Levels below 9 are named by their number. Levels 9, 10 and 11 index the kind array
			// at 0, 1 and 2, which gives BikeChallenge, CarChallenge and ShipChallenge.
			var name = level < 9 ? "Level" + level : new[] { "Bike", "Car", "Ship" }[level - 9] + "Challenge";
			// Only levels below 10 start interactable. In the challenge picker that means only the
			// bike challenge can be pressed at first, while every button in the level picker can.
			selection.LevelButtons.Add (Btn (name + "Button", canvas, () => selection.PlayLevel (chosen), level < 10));
		}
		// The car and ship challenges wait behind their locks; the level picker holds them hidden.
		var locked = first < 9 ? Go ("Challenges", canvas, false) : canvas;
		// In the level picker, the car and ship targets are new objects under the hidden
		// Challenges group. In the challenge picker they are LevelButtons 1 and 2, which are the
		// car and ship challenge buttons built by the loop.
		selection.carBtn = first < 9 ? Go ("CarChallengeButton", locked) : selection.LevelButtons[1].gameObject;
		selection.shipBtn = first < 9 ? Go ("ShipChallengeButton", locked) : selection.LevelButtons[2].gameObject;
		// Go adds no components, so the new objects get a Button here. The challenge buttons
		// already have one from Btn.
		if (first < 9) { selection.carBtn.AddComponent<UnityEngine.UI.Button> (); selection.shipBtn.AddComponent<UnityEngine.UI.Button> (); }
		// Each lock image is a child of its target, so it is active only while its target is.
		selection.lock1 = Img ("Lock1", selection.carBtn, "Lock").gameObject;
		selection.lock2 = Img ("Lock2", selection.shipBtn, "Lock").gameObject;
		selection.instructionBox = Go ("InstructionBox", canvas, false);
		Txt ("InstructionText", selection.instructionBox);
		// The hint text is chosen once from the range, and the closure passes it on every click of
		// the info button.
		Btn ("InfoButton", canvas, () => selection.InstructionBox (first < 9 ? "Finish each level to open the next." : "Win a challenge to open the next one."));
		Btn ("BackButton", canvas, selection.BackBtn);
		selection.LoadingScreen = Go ("LoadingScreen", canvas, false);
		// The loading screen starts hidden. Its slider is reached through the FillBar field.
		selection.FillBar = Add<UnityEngine.UI.Slider> ("FillBar", selection.LoadingScreen);
	}

	static void GamePlay ()
	{
		var game = Go ("GameController").AddComponent<GSF_GameController> ();
		game.gameObject.AddComponent<GSFDemo> ();
		game.PreviousScene = Scenes.FENRIZA_MainMenu;
		game.NextScene = Scenes.FENRIZA_GamePlay;
		// PlayableLevels is 8, while Levels below holds 11 entries. The last three match the
		// challenge picker's levels 9 to 11.
		game.PlayableLevels = 8;
		game.GameWinDelay = 2;
		game.GameLooseDelay = 2;
		Go ("SFXController");
		Audio (Go ("CheckPoint"));
		Img ("Fader", null).gameObject.AddComponent<Fader> ();
		var canvas = Go ("Canvas");
		var ui = game.Game_Elements = new Game_Dialogues ();
		ui.Timer = Go ("Timer", canvas);
		ui.Timer_txt = Txt ("TimerText", ui.Timer);
		ui.InstructionText = Txt ("InstructionText", canvas);
		ui.PauseMenu = Go ("PauseMenu", canvas);
		// Pause and resume also show and hide the pause menu themselves, besides calling the
		// controller.
		Btn ("PauseButton", canvas, () => { game.PauseGame (); ui.PauseMenu.SetActive (true); });
		Btn ("ResumeButton", ui.PauseMenu, () => { game.ResumeGame (); ui.PauseMenu.SetActive (false); });
		Btn ("RetryButton", ui.PauseMenu, game.RetryLevel);
		Btn ("MainMenuButton", ui.PauseMenu, game.MainMenu);
		// Each result screen is a Text object that carries its buttons as children. The two
		// challenge screens start hidden, while LevelComplete, FinalComplete and LevelFailed start
		// active.
		ui.LevelComplete = Txt ("LevelComplete", canvas, "Level complete!").gameObject;
		Btn ("NextLevelButton", ui.LevelComplete, game.NextLevel);
		ui.FinalComplete = Txt ("FinalComplete", canvas, "All levels complete!").gameObject;
		ui.LevelFailed = Txt ("LevelFailed", canvas, "Level failed!").gameObject;
		Btn ("RetryButton", ui.LevelFailed, game.RetryLevel);
		ui.challenge_WinScreen = Txt ("ChallengeWin", canvas, "Challenge won!", false).gameObject;
		Btn ("ChallengeMenuButton", ui.challenge_WinScreen, game.ChallengeMenu);
		ui.challenge_LoseScreen = Txt ("ChallengeLose", canvas, "Challenge lost!", false).gameObject;
		Btn ("ChallengeMenuButton", ui.challenge_LoseScreen, game.ChallengeMenu);
		ui.GameExit = Go ("GameExit", canvas);
		ui.HelpScreen = Go ("HelpScreen", canvas);
		ui.LoadingScreen = Txt ("LoadingScreen", canvas, "Loading...").gameObject;
		// There is one hidden control canvas per vehicle kind. Of the three maps only miniMap
		// starts active, and all three get a bl_MiniMap.
		game.mCanvasCar = Go ("CarControls", canvas, false);
		game.mCanvasBike = Go ("BikeControls", canvas, false);
		game.mCanvasShip = Go ("ShipControls", canvas, false);
		game.miniMap = Go ("MiniMap", canvas);
		game.challengeMap = Go ("ChallengeMap", canvas, false);
		game.shipMap = Go ("ShipMap", canvas, false);
		foreach (var map in new[] { game.miniMap, game.challengeMap, game.shipMap }) map.AddComponent<bl_MiniMap> ();

		var sfx = game.SFX_Elements = new SFX_Objects ();
		sfx.BGMusicLoops = new[] { Go ("Music") };
		Audio (sfx.BGMusicLoops[0]);
		sfx.CountDown = Go ("CountDown");
		Audio (sfx.CountDown);
		sfx.LevelCompleteSFX = Clip ("LevelComplete");
		sfx.LevelFailedSFX = Clip ("LevelFailed");
		game.cityAmbiance = Go ("CityAmbiance");
		// Sea ambiance starts inactive, while city ambiance and radio start active. All three get
		// an AudioSource in the loop below.
		game.seaAmbiance = Go ("SeaAmbiance", null, false);
		game.radio = Go ("Radio");
		foreach (var sound in new[] { game.cityAmbiance, game.seaAmbiance, game.radio }) Audio (sound);
		Go ("Water").AddComponent<Collider> ().gameObject.AddComponent<FENRIZA_WaterCollider> ();
		Go ("Windmill").AddComponent<FENRIZA_Rotate> ().speed = 45;
		// Players holds one player object, which starts inactive.
		game.Players = new[] { Go ("Player", null, false) };

		var levels = Go ("Levels");
		var ships = new List<Transform> ();
		// Each level object starts inactive and holds a SpawnPoint child. Its rewards are an empty
		// array rather than null.
		game.Levels = new Level_Data[11];
		for (int i = 0; i < 11; i++) {
			var level = game.Levels[i] = new Level_Data { LevelObject = Go ("Level" + (i + 1), levels, false), RewardLevels = new Reward_Data[0] };
			level.SpawnPoint = Go ("SpawnPoint", level.LevelObject).transform;
			level.isTimeBased = Seconds[i] > 0;
			// Integer division and remainder split the total. For example, 90 gives 1 minute and
			// 30 seconds, and 0 gives 0 and 0 with isTimeBased false.
			level.Minutes = Seconds[i] / 60;
			level.Seconds = Seconds[i] % 60;
			var kinds = Objectives[i];
			level.Objectives = new Objectives_Info[kinds.Length];
			for (int o = 0; o < kinds.Length; o++) {
				char kind = kinds[o];
				if (kind != 'r') {
					// The last argument counts the earlier objectives of the same kind in this
					// level. In "cbb" the second bike gets 1, so it is named Bike2 and placed 8
					// units along x.
					var vehicle = Vehicle (kind, level.LevelObject, kinds.Substring (0, o).Count (k => k == kind));
					// Only levels 5 and 11 hold an 's', so ships ends with two entries: level 5's
					// ship first, then level 11's.
					if (kind == 's') ships.Add (vehicle.transform);
				}
				// A ring objective's finish point is the whole Rings group. Every other objective
				// gets a finish point numbered by its position, so in "rc" the car's point is
				// FinishPoint2, 30 units along x.
				var point = level.Objectives[o] = new Objectives_Info { FinishPoint = kind == 'r' ? Rings (level.LevelObject) : FinishPoint (level.LevelObject, o) };
				point.Instruction = kind == 'r' ? "Collect all the rings." : kind == 's' ? "Steer the ship into the dock." : (kind == 'c' ? "Drive the car" : "Ride the bike") + " to the parking marker and stop there.";
			}
		}

		// The car camera holds two switch views. The top view sits 30 units up and is pitched 90
		// degrees about x, so it looks straight down.
		var carCamera = game.mCamCar = Go ("CarCamera", null, false);
		carCamera.AddComponent<Camera> ();
		var follow = carCamera.AddComponent<FENRIZA_FollowCamera> ();
		follow.mCarDistance = 5;
		follow.mCarHeight = 2;
		follow.mBusDistance = 8;
		follow.mBusHeight = 3;
		follow.cameraSwitchView = new[] { Go ("HoodView", carCamera).transform, Go ("TopView", carCamera).transform };
		follow.cameraSwitchView[1].position = At (0, 30, 0);
		follow.cameraSwitchView[1].eulerAngles = At (90, 0, 0);
		var stats = carCamera.AddComponent<FENRIZA_CamStats> ();
		stats.carCam = follow;
		stats.distance = 6;
		stats.height = 2.5f;
		game.mCamBike = Go ("BikeCamera", null, false);
		game.mCamBike.AddComponent<BikeCamera> ();
		game.mcamShip = Go ("ShipCamera", null, false);
		game.mcamShip.AddComponent<Camera> ();
		var shipFollow = game.mcamShip.AddComponent<FENRIZA_FollowCamera> ();
		// ships[0] is the level 5 ship and ships[1] is the level 11 challenge ship, both collected
		// by the level loop.
		shipFollow.target = ships[0];
		shipFollow.challengeTarget = ships[1];
		// The ship camera gets an empty switch-view array rather than null.
		shipFollow.cameraSwitchView = new Transform[0];

		game.CamAnim = Go ("CamAnim");
		var intro = game.CamAnim.AddComponent<FENRIZA_CameraAnim> ();
		intro.camPos = new List<Transform> ();
		intro.targets = new List<Transform> ();
		intro.lookAt = new List<Transform> ();
		// The camera points hang under an inactive CamPoints group. The three lists stay at the
		// same index as Levels.
		var points = Go ("CamPoints", null, false);
		for (int i = 0; i < 11; i++) {
			intro.camPos.Add (Go ("CamStart" + (i + 1), points).transform);
			// Start point i sits 40 × i along x, 60 up and 80 back, tilted 30 degrees down. Its
			// end point is at the same x, 10 up and 15 back. For level 3 that is (80, 60, -80) to
			// (80, 10, -15).
			intro.camPos[i].position = At (40 * i, 60, -80);
			intro.camPos[i].eulerAngles = At (30, 0, 0);
			intro.targets.Add (Go ("CamEnd" + (i + 1), points).transform);
			intro.targets[i].position = At (40 * i, 10, -15);
			// Each intro path is aimed at that level's spawn point.
			intro.lookAt.Add (game.Levels[i].SpawnPoint);
		}
	}

	/// <summary>
	/// Builds one car, bike or ship under a level and tags it with its kind name. The second
	/// vehicle of a kind is named with a 2, and each vehicle is spaced 8 × before along x.
	/// </summary>
	static GameObject Vehicle (char kind, GameObject level, int before)
	{
		var name = (kind == 'c' ? "Car" : kind == 'b' ? "Bike" : "Ship") + (before > 0 ? (before + 1).ToString () : "");
		var vehicle = Go (name, level, true, kind == 'c' ? "Car" : kind == 'b' ? "Bike" : "Ship");
		vehicle.transform.position = At (8 * before, 0, 0);
		vehicle.AddComponent<Collider> ();
		vehicle.AddComponent<Rigidbody> ();
		// A Body child tagged Player carries its own collider, apart from the vehicle's collider.
		Go (name + "Body", vehicle, true, "Player").AddComponent<Collider> ();
		if (kind == 'c') vehicle.AddComponent<RCC_CarControllerV3> ().canControl = true;
		// Only the bike gets an AudioSource. The car's controller starts controllable.
		if (kind == 'b') { vehicle.AddComponent<BikeControl> ().activeControl = true; Audio (vehicle); }
		if (kind == 's') {
			var ship = vehicle.AddComponent<FENRIZA_ShipController> ();
			// The Hull and Mast children each point back at the ship's controller.
			Go ("Hull", vehicle).AddComponent<FENRIZA_ShipBobble> ().control = ship;
			Go ("Mast", vehicle).AddComponent<FENRIZA_ShipTilt> ().control = ship;
		}
		return vehicle;
	}

	/// <summary>
	/// Finish point n sits 30 × index along x at z 150. It carries a collider, the parking script
	/// and a minimap marker.
	/// </summary>
	static GameObject FinishPoint (GameObject level, int index)
	{
		var point = Go ("FinishPoint" + (index + 1), level);
		point.transform.position = At (30 * index, 0, 150);
		point.AddComponent<Collider> ();
		point.AddComponent<FENRIZA_ParkingCollider> ();
		point.AddComponent<bl_MiniMapItem> ();
		return point;
	}

	static GameObject Rings (GameObject level)
	{
		var rings = Go ("Rings", level);
		rings.AddComponent<FENRIZA_ChildCountScript> ();
		// Three rings at 40, 80 and 120 along z, each 2 units up, with its own collider, ring
		// script and AudioSource.
		for (int r = 1; r <= 3; r++) {
			var ring = Go ("Ring" + r, rings);
			ring.transform.position = At (0, 2, 40 * r);
			ring.AddComponent<Collider> ();
			ring.AddComponent<FENRIZA_Rings> ();
			Audio (ring);
		}
		return rings;
	}
}
