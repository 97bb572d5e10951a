// The PCT_GamePlay scene, which only the downloaded bundle provides: 10 parking levels, each with
// its vehicles and parking spots.
using System.Linq;
using UnityEngine;
using static Kit;

/// <summary>
/// Builds the PCT gameplay scene: a PCT_GameManager with its timer and UI manager, the environment,
/// two loading trucks, and a canvas of dialogs and result screens, followed by ten levels. Each
/// level is spread over three inactive groups, placed under MainLevels, Vehicles and ParkingSpots.
/// The Vehicles table drives both the vehicle list and the spot list, so the two have the same
/// length and match by index. Dialogs goes to the UI manager whole, and its first line also fills
/// the first-level dialog.
/// </summary>
public static class PctScene
{
	// Each level's vehicles in order; each parks on a spot of its own.
	static readonly string[][] Vehicles = {
		new[] { "Police_Car", "Patrol_Van" }, new[] { "Police_Car", "Tow_Truck" }, new[] { "Police_Car", "Patrol_Van", "Tow_Truck" },
		new[] { "Police_Car", "Land_Cruiser" }, new[] { "Police_Car", "Land_Cruiser" }, new[] { "Police_Car", "Patrol_Van" },
		new[] { "PCT_Ship" }, new[] { "Police_Car", "Tow_Truck" }, new[] { "Police_Car", "Patrol_Van", "Land_Cruiser" },
		new[] { "Police_Car", "Land_Cruiser(1)", "Patrol_Van" }
	};
	/// <summary>
	/// One line per level, at the same index as Vehicles.
	/// </summary>
	static readonly string[] Dialogs = {
		"Welcome, cadet! Park the police car on the marked spot.",
		"Good work. Bring the tow truck in after the patrol car.",
		"Three vehicles today. Park each one on its spot.",
		"The Land Cruiser needs a careful driver.",
		"Park the car, then bring the Land Cruiser to the yard.",
		"Watch the harbour camera and park both vehicles.",
		"Take the ship out and dock it at the pier.",
		"Night shift: park the patrol car and the tow truck.",
		"Load the vehicles onto the truck's ramp.",
		"The final transport: load everything onto the big truck."
	};

	public static void Register ()
	{
		Engine.Register ("PCT_GamePlay", Build, true);
	}

	static void Build ()
	{
		var manager = Go ("GameManager").AddComponent<PCT_GameManager> ();
		var timer = manager.gameObject.AddComponent<PCT_LevelTimer> ();
		var ui = manager.uiManager = Go ("UIManager").AddComponent<PCT_UIManager> ();
		Img ("Fader", null).gameObject.AddComponent<Fader> ();
		manager.Environment = Go ("Environment");
		Go ("City", manager.Environment);
		Go ("Harbour", manager.Environment, false);
		manager.rcc_cam = Go ("RCCCamera").AddComponent<RCC_Camera> ();
		manager.DummyLoadingTruck = new GameObject[2];
		for (int t = 0; t < 2; t++) {
			manager.DummyLoadingTruck[t] = Go ("DummyLoadingTruck" + (t + 1));
			// Each truck carries hidden RampUp and RampDown children.
			Go ("RampUp", manager.DummyLoadingTruck[t], false);
			Go ("RampDown", manager.DummyLoadingTruck[t], false);
		}
		ui.ambienceSound = Audio (Go ("Ambience"));
		// The ambience starts playing as soon as the scene is built.
		ui.ambienceSound.Play ();

		var canvas = Go ("Canvas");
		timer.timerText = Txt ("TimerText", canvas, "00:00");
		manager.CurrentDonutsText = Txt ("DonutsText", canvas, "0");
		manager.DamageTxt = Txt ("DamageText", canvas, "Careful! The car is damaged.", false).gameObject;
		manager.AchievementText = Txt ("AchievementText", Go ("AchievementBanner", canvas, false));
		ui.firstLevelDialog = Txt ("FirstLevelDialog", canvas, Dialogs[0], false).gameObject;
		// The start button and the OK button both hide their own dialog before starting the level
		// timer.
		Btn ("StartButton", ui.firstLevelDialog, () => { ui.firstLevelDialog.SetActive (false); manager.StartTimerNow (); });
		ui.dialogBox = Go ("DialogBox", canvas, false);
		ui.dialogText = Txt ("DialogText", ui.dialogBox);
		Btn ("OkButton", ui.dialogBox, () => { ui.dialogBox.SetActive (false); manager.StartTimerNow (); });
		ui.levelDialogs = Dialogs;
		ui.levelClearedScreen = Txt ("LevelCleared", canvas, "Level cleared!", false).gameObject;
		ui.levelFailedScreen = Txt ("LevelFailed", canvas, "Level failed!", false).gameObject;
		ui.carControls = Go ("CarControls", canvas);
		ui.shipControls = Go ("ShipControls", canvas, false);
		Btn ("ResetButton", ui.carControls, manager.ResetCar);

		manager.mainLevels = Go ("MainLevels");
		manager.vehicles = Go ("Vehicles");
		manager.parkingSpot = Go ("ParkingSpots");
		for (int i = 0; i < 10; i++) {
			var level = Go ("Level" + (i + 1), manager.mainLevels, false);
			Go ("Ramp", level);
			var objectives = level.AddComponent<PCT_Objectives> ();
			// Level times grow by 10 seconds, from 60 for level 1 to 150 for level 10.
			objectives.levelTime = 60 + 10 * i;
			var vehicles = Go ("Vehicles" + (i + 1), manager.vehicles, false);
			// ToArray runs the selection within this pass, so the captured i is still the current
			// level. Level 10 (i = 9) activates only its first vehicle, while every other level
			// activates all of its vehicles.
			vehicles.AddComponent<PCT_ObjVehicles> ().objectivesVehicles = Vehicles[i].Select ((name, v) => Vehicle (name, vehicles, i != 9 || v == 0, v)).ToArray ();
			var spots = Go ("Spots" + (i + 1), manager.parkingSpot, false);
			// Each vehicle gets one spot, at the same index.
			objectives.objectives = Vehicles[i].Select ((name, s) => Spot (spots, s)).ToArray ();
		}
	}

	/// <summary>
	/// Vehicle v sits 6 × v along x at z -20, and spot v sits at the same x at z 40. The ship is
	/// tagged PCT_Ship and the rest Player. Each vehicle gets a hidden Arrow child and a muted
	/// AudioSource, and cars get a disabled controller.
	/// </summary>
	static GameObject Vehicle (string name, GameObject parent, bool active, int index)
	{
		var ship = name == "PCT_Ship";
		var vehicle = Go (name, parent, active, ship ? "PCT_Ship" : "Player");
		vehicle.transform.position = At (6 * index, 0, -20);
		Go ("Arrow", vehicle, false).AddComponent<PCT_ArrowLookAt> ();
		vehicle.AddComponent<Collider> ();
		vehicle.AddComponent<Rigidbody> ();
		Audio (vehicle).mute = true;
		if (ship) vehicle.AddComponent<PCT_ShipMovement> ();
		else vehicle.AddComponent<RCC_CarControllerV3> ().enabled = false;
		return vehicle;
	}

	static GameObject Spot (GameObject parent, int index)
	{
		// Each spot starts inactive inside its already inactive group and is turned 90 degrees
		// about y.
		var spot = Go ("Spot" + (index + 1), parent, false);
		spot.transform.position = At (6 * index, 0, 40);
		spot.transform.eulerAngles = At (0, 90, 0);
		spot.AddComponent<Collider> ();
		spot.AddComponent<PCT_CheckParkingSpot> ();
		return spot;
	}
}
