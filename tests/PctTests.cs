/*
 * Tests the police cruiser levels that come in the downloaded bundle: the level start, the dialog
 * and timer, parking on spots, running out of time, and donuts. Downloaded acts as the hub's
 * download by writing the bundle file into a new data folder. Open marks the download as done,
 * picks a level by zero-based index and enters it through the DLC button. Most runs get a fresh
 * folder; where one is reused, the donuts and unlocked levels from the earlier run carry over.
 */
using static HostRun;

public class PctTests
{
	/// <summary>A data folder holding the downloaded bundle, as the hub leaves it.</summary>
	static string Downloaded ()
	{
		var data = NewDataFolder ();
		Directory.CreateDirectory (Path.Combine (data, "DLC"));
		// This line is the scene path the bundle loader reads, which makes PCT_GamePlay loadable.
		File.WriteAllText (Path.Combine (data, "DLC", "dlc"), "Assets/Scenes/PCT_GamePlay.unity\n");
		return data;
	}

	/// <summary>
	/// Levels are zero-based here. Open (0) plays what the game logs as PCT_Level 1, and Open (9)
	/// plays level 10.
	/// </summary>
	static string Open (int level) { return "pref PoliceCruiserDownload 1; pref PCT_OpenSelectedLevel " + level + "; load MainGameSelection; click DLCButton; wait 0.1; "; }

	[Fact]
	public void LevelStartsWithItsVehicleTimerDialogAndFirstTimeDonuts ()
	{
		var data = Downloaded ();
		// The first run of level 1 shows the welcome dialog, the timer at 01:00 and 3 donuts. A
		// second run in the same folder still shows 3.
		var output = Play (Open (0) + "show; show Police_Car; prefs", data);
		Assert.Contains ("FirstLevelDialog \"Welcome, cadet!", output);
		Assert.Contains ("TimerText \"01:00\"", output);
		Assert.Contains ("DonutsText \"3\"", output);
		Assert.Contains ("RCC_CarControllerV3 on", output);
		Assert.Contains ("PCT_Level 1 Started", output);
		Assert.Contains ("DonutsText \"3\"", Play (Open (0) + "show", data));
		// Level 2 shows its achievement banner and dialog at first, and the banner is gone 6.1
		// seconds later.
		output = Play (Open (1) + "show; wait 6.1; show", Downloaded ());
		Assert.Contains ("AchievementText \"Station Sergeant\"", Shows (output)[0]);
		Assert.Contains ("DialogText \"Good work.", Shows (output)[0]);
		Assert.DoesNotContain ("AchievementBanner", LastShow (output));
		output = Play (Open (6) + "show", Downloaded ());
		Assert.Contains ("ShipControls", output);
		Assert.DoesNotContain ("RCCCamera", output);
		output = Play (Open (8) + "show; show RCCCamera", Downloaded ());
		Assert.Contains ("DummyLoadingTruck1\n  RampUp", output);
		Assert.Contains ("Harbour", output);
		// The RCC camera for the level at index 5 starts at this fixed position and angle.
		Assert.Contains ("RCCCamera at (-24.8, 14.9, 411.6) angles (18.0, 62.4, 0.0)", Play (Open (5) + "show RCCCamera", Downloaded ()));
	}

	[Fact]
	public void ClosingTheDialogStartsTheTimerStopsAmbienceAndPlaysTheVehicle ()
	{
		// While the dialog is open the timer stays at 01:30. Two seconds after OkButton it reads
		// 01:28, the ambience no longer plays and the car is not muted.
		var output = Play (Open (3) + "wait 1; show; click OkButton; wait 2; show; show Ambience; show Police_Car", Downloaded ());
		Assert.Contains ("TimerText \"01:30\"", Shows (output)[0]);
		Assert.Contains ("TimerText \"01:28\"", Shows (output)[1]);
		Assert.DoesNotContain ("DialogBox", Shows (output)[1]);
		Assert.DoesNotContain ("playing", Shows (output)[2]);
		Assert.DoesNotContain ("muted", Shows (output)[3]);
	}

	[Fact]
	public void TwoSecondsOnASpotParksAndTheLastParkingClearsTheLevel ()
	{
		var data = Downloaded ();
		// Leaving Spot1 after one second means the car hasn't parked, so Spot1 is still shown.
		// Staying three seconds parks it at (0, 0, 40) with its controller off and moves the arrow
		// to the patrol van. Parking the van clears the level, taking donuts from 3 to 6 and
		// unlocking one level.
		var output = Play (Open (0) + "click StartButton; enter Spot1 Police_Car; wait 1; exit Spot1 Police_Car; wait 1.5; show; enter Spot1 Police_Car; wait 3; show; show Police_Car; enter Spot2 Patrol_Van; wait 3; show; prefs", data);
		Assert.Contains ("Spot1", Shows (output)[0]);
		Assert.Contains ("Patrol_Van\n      Arrow", Shows (output)[1]);
		Assert.Contains ("Spot2", Shows (output)[1]);
		Assert.Contains ("Police_Car at (0.0, 0.0, 40.0) angles (0.0, 90.0, 0.0)", output);
		Assert.Contains ("RCC_CarControllerV3 off", output);
		Assert.Contains ("LevelCleared", LastShow (output));
		Assert.Contains ("PCT_Donuts = 6", output);
		Assert.Contains ("PCT_UnlockedLevels = 1", output);
		Assert.Contains ("PCT_Level 1 Win", output);
		// Same folder: the level 7 ship win takes the donuts from 6 to 15, while
		// PCT_UnlockedLevels stays at 1.
		output = Play (Open (6) + "click OkButton; enter Spot1 PCT_Ship; wait 2.7; show; prefs", data);
		Assert.Contains ("PCT_Donuts = 15", output);
		Assert.Contains ("PCT_UnlockedLevels = 1", output);
		Assert.Contains ("LevelCleared", LastShow (output));
		// Level 10 needs three vehicles on three spots, with the arrow moving to the next one
		// after each. In a fresh folder it ends with 3 donuts and logs the win.
		output = Play (Open (9) + "click OkButton; enter Spot1 Police_Car; wait 3; show; show RCCCamera; enter Spot2 Land_Cruiser(1); wait 3; enter Spot3 Patrol_Van; wait 3; show; prefs", Downloaded ());
		Assert.Contains ("Land_Cruiser(1)\n      Arrow", Shows (output)[0]);
		Assert.Contains ("RCCCamera at (-8.0, 2.4, -698.0)", output);
		Assert.Contains ("LevelCleared", LastShow (output));
		Assert.Contains ("PCT_Donuts = 3", output);
		Assert.Contains ("PCT_Level 10 Win", output);
	}

	[Fact]
	public void TimerRunningOutShowsTheFailedScreen ()
	{
		// StartTimer 1 restarts the count at one second. There is no fail screen at 0.9 seconds,
		// but there is one at 1.2 seconds, with 00:00 and a logged lose.
		var output = Play (Open (2) + "click OkButton; call PCT_LevelTimer.StartTimer 1; wait 0.9; show; wait 0.3; show", Downloaded ());
		Assert.DoesNotContain ("LevelFailed", Shows (output)[0]);
		Assert.Contains ("LevelFailed", LastShow (output));
		Assert.Contains ("TimerText \"00:00\"", LastShow (output));
		Assert.Contains ("PCT_Level 3 Lose", output);
	}

	[Fact]
	public void DonutCounterDamageTextAndCarReset ()
	{
		// A PCT_Donuts value set before the level shows as 40. The damage text is up at 1.5
		// seconds and gone by 1.7. ResetButton brings the moving car to speed 0.
		var output = Play (Open (2) + "pref PCT_Donuts 40; call PCT_GameManager.EnableDamageText; wait 1.5; show; wait 0.2; show; speed Police_Car 5; click ResetButton; show Police_Car", Downloaded ());
		Assert.Contains ("DonutsText \"40\"", Shows (output)[0]);
		Assert.Contains ("DamageText \"Careful!", Shows (output)[0]);
		Assert.DoesNotContain ("DamageText", Shows (output)[1]);
		Assert.Contains ("Rigidbody speed 0.0", LastShow (output));
	}
}
