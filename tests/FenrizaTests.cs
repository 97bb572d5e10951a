/*
 * Drives the Fenriza game through the host's command language and checks what it prints for mode
 * locks, the level intro, parking objectives, saving, losing, menus, cameras and the ship. Each
 * Play starts a fresh host run with a new data folder unless one is passed, so prefs and the save
 * file carry over only where a test reuses a folder. Level builds a command prefix that starts a
 * level by number from the selection scene. Assertions search either the whole output or single
 * dumps cut out by Shows and LastShow.
 */
using static HostRun;

public class FenrizaTests
{
	/// <summary>
	/// The trailing "; " lets callers append commands directly. Play turns each "; " into a
	/// newline, so Level (2) + "show" becomes four command lines: load, call, wait 0.2 and show.
	/// </summary>
	static string Level (int level) { return "load FENRIZA_LevelSelection; call FENRIZA_ChallengeSelection.PlayLevel " + level + "; wait 0.2; "; }

	/// <summary>
	/// The tests look for text such as "Level":2 in this file rather than parsing it.
	/// </summary>
	static string SavedLevel (string data) { return File.ReadAllText (Path.Combine (data, "GSF_SaveData.json")); }

	[Fact]
	public void ModeSelectionLocksChallengesUntilLevelSixIsWon ()
	{
		// ChallengeModeButton is clicked while locked, then InfoButton raises the instruction box.
		// The shows before and after the 2.1 second wait see it appear and go.
		var output = Play ("load FENRIZA_MainMenu; click ChallengeModeButton; click InfoButton; show; wait 2.1; show; click LevelModeButton; show");
		Assert.Contains ("ChallengeModeButton (not interactable)", output);
		Assert.Contains ("InstructionBox \"Finish level 6 to open the challenges.\"", output);
		// Only the text from the first wait on is searched, so this holds only if the box has gone
		// by then.
		Assert.DoesNotContain ("InstructionBox", output.Substring (output.IndexOf ("> wait")));
		Assert.Contains ("Scene FENRIZA_LevelSelection", LastShow (output));
		// Setting FENRIZA_Enable to 1 before loading acts as a level 6 win. No lock shows, and
		// BackButton in the challenge scene leads back to the main menu.
		output = Play ("pref FENRIZA_Enable 1; load FENRIZA_MainMenu; show; click ChallengeModeButton; click BackButton; show");
		Assert.DoesNotContain ("ChallengeLock", output);
		Assert.Contains ("Scene FENRIZA_MainMenu", LastShow (output));
	}

	[Fact]
	public void ChallengesOpenByWinsAndPlayLoadsTheLevelWithAProgressBar ()
	{
		// With a count of 1 the ship challenge is still locked, and with a count of 2 no challenge
		// button is.
		Assert.Contains ("ShipChallengeButton (not interactable)", Play ("pref FENRIZA_count 1; load FENRIZA_ChallengeScene; show").Replace ("CarChallengeButton (not", "x"));
		Assert.DoesNotContain ("not interactable", Play ("pref FENRIZA_count 2; load FENRIZA_ChallengeScene; show"));
		// Clicking the locked car button only prints a refusal. The bike challenge then shows a
		// fill bar of 0.30 after 0.04 seconds, and Level9 after another 0.2.
		var output = Play ("load FENRIZA_ChallengeScene; click CarChallengeButton; click InfoButton; click BikeChallengeButton; wait 0.04; show; wait 0.2; show");
		Assert.Contains ("CarChallengeButton is not interactable", output);
		Assert.Contains ("InstructionText \"Win a challenge to open the next one.\"", output);
		Assert.Contains ("FillBar = 0.30", output);
		Assert.Contains ("Level9", LastShow (output));
		// The Escape key leads back to the menu only once the platform is Android. The wait gives
		// the scene change time to happen.
		Assert.Contains ("Scene FENRIZA_MainMenu", Play ("platform Android; load FENRIZA_LevelSelection; key Escape; wait 0.1; show"));
		Assert.Contains ("Scene FENRIZA_MainMenu", Play ("load FENRIZA_LevelSelection; click BackButton; show"));
	}

	[Fact]
	public void LevelStartsWithTimerInstructionIntroThenTheVehicleCamera ()
	{
		// Level 2 opens behind a black fader with 01:29 on the timer and the car instruction.
		// After 5.5 + 1.1 seconds of intro, the last dump should hold the car camera and controls.
		var output = Play (Level (2) + "show; show CamAnim; wait 5.5; show Fader; wait 1.1; show");
		Assert.Contains ("Image on color (0, 0, 0, 1)", output);
		Assert.Contains ("TimerText \"01:29\"", output);
		Assert.Contains ("InstructionText \"Drive the car to the parking marker and stop there.\"", output);
		Assert.Contains ("CamAnim", output.Substring (0, output.LastIndexOf ("> show")));
		Assert.Contains ("Map 1", output);
		Assert.Contains ("CarCamera", LastShow (output));
		Assert.Contains ("CarControls", LastShow (output));
		// "CamAnim at" is removed first, so only another mention of CamAnim in the last dump makes
		// this fail.
		Assert.DoesNotContain ("CamAnim", LastShow (output).Replace ("CamAnim at", ""));
		// Level 5 is the ship level on map 3. After 6.6 seconds the ship camera and sea ambience
		// are on and no radio is.
		output = Play (Level (5) + "wait 6.6; show");
		Assert.Contains ("SeaAmbiance", LastShow (output));
		Assert.Contains ("ShipCamera", LastShow (output));
		Assert.DoesNotContain ("Radio", LastShow (output));
		Assert.Contains ("Map 3", output);
		// In the bike challenge the timer text is red after 46 seconds.
		Assert.Contains ("color (1, 0, 0, 1)", Play ("load FENRIZA_ChallengeScene; click BikeChallengeButton; wait 0.2; wait 46; show TimerText"));
	}

	[Fact]
	public void AStoppedVehicleParksAndTheNextObjectiveFollows ()
	{
		// Standing 2.5 seconds on the first finish point at speed 3 does not park the car. At
		// speed 0 it does: the car leaves the dump and the second finish point appears.
		var output = Play (Level (2) + "speed Car 3; stay FinishPoint1 Car; wait 2.5; show; speed Car 0; stay FinishPoint1 Car; wait 2.5; show");
		Assert.Contains ("  Car\n", Shows (output)[0]);
		Assert.Contains ("FinishPoint2", LastShow (output));
		Assert.DoesNotContain ("  Car\n", LastShow (output));
		output = Play (Level (2) + "stay FinishPoint1 Car; wait 2.5; stay FinishPoint2 Car2; wait 1.5; wait 2.1; show");
		Assert.Contains ("LevelComplete", LastShow (output));
		Assert.Contains ("Car2", LastShow (output));
		// In level 3 the third ring is still shown 0.4 seconds after passing three rings. By 0.6
		// seconds the rings are gone and the second finish point is up.
		output = Play (Level (3) + "enter Ring1 CarBody; enter Ring2 CarBody; enter Ring3 CarBody; wait 0.4; show; wait 0.2; show");
		Assert.Contains ("Ring3", Shows (output)[0]);
		Assert.Contains ("FinishPoint2", LastShow (output));
		Assert.DoesNotContain ("Rings", LastShow (output));
		output = Play (Level (4) + "wait 6.6; stay FinishPoint1 Car; wait 3.1; show");
		Assert.Contains ("BikeCamera", LastShow (output));
		Assert.Contains ("InstructionText \"Ride the bike", LastShow (output));
	}

	[Fact]
	public void WinningTheHighestLevelRaisesTheSavedLevelAcrossRestarts ()
	{
		// Every run in this test shares this folder, so each win's saved level is seen by the next
		// run.
		var data = NewDataFolder ();
		Play (Level (1) + "stay FinishPoint1 Bike; wait 3.1", data);
		Assert.Contains ("\"Level\":2", SavedLevel (data));
		// Winning level 1 again keeps the saved level at 2. The windmill's position line is the
		// same in two shows a second apart, so it stands still after the win.
		var output = Play (Level (1) + "stay FinishPoint1 Bike; wait 3.1; show Windmill; wait 1; show Windmill", data);
		Assert.Contains ("\"Level\":2", SavedLevel (data));
		Assert.Equal (Shows (output)[0].Split ('\n')[1], Shows (output)[1].Split ('\n')[1]);
		Play (Level (2) + "stay FinishPoint1 Car; wait 2.5; stay FinishPoint2 Car2; wait 3.1", data);
		Assert.Contains ("\"Level\":3", SavedLevel (data));
		// Level 8 is the last. Winning it shows the final screen, and NextLevelButton stays on
		// Level8.
		output = Play (Level (8) + "stay FinishPoint1 Car; wait 2.5; stay FinishPoint2 Bike; wait 2.5; stay FinishPoint3 Bike2; wait 3.1; show; click NextLevelButton; show");
		Assert.Contains ("FinalComplete", LastShow (output));
		Assert.Contains ("Level8", LastShow (output));
		// A level 6 win sets FENRIZA_Enable, the flag that opens challenge mode.
		output = Play (Level (6) + "stay FinishPoint1 Car; wait 2.5; stay FinishPoint2 Bike; wait 2.5; stay FinishPoint3 Bike2; wait 3.1; prefs");
		Assert.Contains ("FENRIZA_Enable = 1", output);
		// A challenge win has its own screen and raises FENRIZA_count, the number that opens
		// further challenges.
		output = Play ("load FENRIZA_ChallengeScene; click BikeChallengeButton; wait 0.2; stay FinishPoint1 Bike; wait 3.1; show; prefs");
		Assert.Contains ("ChallengeWin", LastShow (output));
		Assert.Contains ("FENRIZA_count = 1", output);
	}

	[Fact]
	public void WaterOrTheTimerAtZeroLoses ()
	{
		var output = Play (Level (4) + "enter Water Car; wait 2.1; show");
		Assert.Contains ("LevelFailed", LastShow (output));
		// Both the bike's body and the bike itself enter the water before the lose screen is
		// checked.
		output = Play ("load FENRIZA_ChallengeScene; click BikeChallengeButton; wait 0.2; enter Water BikeBody; enter Water Bike; wait 2.1; show");
		Assert.Contains ("ChallengeLose", LastShow (output));
		// With the car challenge opened by a count of 1, there is no lose screen 19.7 seconds in.
		// There is one 2.5 seconds later, with the timer at 00:00.
		output = Play ("pref FENRIZA_count 1; load FENRIZA_ChallengeScene; click CarChallengeButton; wait 0.2; wait 19.5; show; wait 2.5; show");
		Assert.DoesNotContain ("ChallengeLose", output.Substring (0, output.LastIndexOf ("> show")));
		Assert.Contains ("ChallengeLose", LastShow (output));
		Assert.Contains ("TimerText \"00:00\"", LastShow (output));
	}

	[Fact]
	public void PauseRetryNextMenusAndTheDemoForwards ()
	{
		// Pausing holds the timer at 01:29 for a second. After resuming, 1.1 seconds bring it to
		// 01:28.
		var output = Play (Level (2) + "click PauseButton; wait 1; show; click ResumeButton; wait 1.1; show");
		Assert.Contains ("PauseMenu", output);
		Assert.Contains ("TimerText \"01:29\"", Shows (output)[0]);
		Assert.Contains ("TimerText \"01:28\"", LastShow (output));
		Assert.Contains ("Level2", LastShow (Play (Level (2) + "click PauseButton; click RetryButton; show")));
		Assert.Contains ("Scene FENRIZA_MainMenu", Play (Level (2) + "click PauseButton; click MainMenuButton; show"));
		Assert.Contains ("Level2", LastShow (Play (Level (1) + "stay FinishPoint1 Bike; wait 3.1; click NextLevelButton; show")));
		Assert.Contains ("Scene FENRIZA_ChallengeScene", Play ("load FENRIZA_ChallengeScene; click BikeChallengeButton; wait 0.2; stay FinishPoint1 Bike; wait 3.1; click ChallengeMenuButton; show"));
		// GSFDemo's methods are called directly. PauseTimer holds 01:29 over 2.1 seconds,
		// TaskComplete moves on to the second finish point, and GameLoose fails the level.
		output = Play (Level (2) + "call GSFDemo.PauseTimer; wait 2.1; show; call GSFDemo.ResumeTimer; call GSFDemo.TaskComplete; wait 0.1; show; call GSFDemo.GameLoose; wait 2.1; show");
		Assert.Contains ("TimerText \"01:29\"", output);
		Assert.Contains ("FinishPoint2", output);
		Assert.Contains ("LevelFailed", LastShow (output));
	}

	[Fact]
	public void CamerasFollowSwitchAndTheShipBobblesAndTilts ()
	{
		// The car camera is dumped at rest, at speed 150 and after both switch calls. The checks
		// look for fields of view of 60 and 75 and a position of (0, 30, 0).
		var output = Play (Level (2) + "wait 6.6; show CarCamera; speed Car 150; wait 0.1; show CarCamera; call FENRIZA_FollowCamera.CameraSwitch; call FENRIZA_FollowCamera.CamSwitch; wait 0.1; show CarCamera");
		Assert.Contains ("fov 60.0", output);
		Assert.Contains ("fov 75.0", output);
		Assert.Contains ("CarCamera at (0.0, 30.0, 0.0)", output);
		// After one second of half-right steering at full throttle, the mast leans 6 degrees about
		// z and the ship's x starts with 2. The hull's line differs between two dumps 0.1 seconds
		// apart, so it keeps moving.
		output = Play (Level (5) + "axis Horizontal 0.5; axis Vertical 1; wait 1; show Mast; show Ship; show Hull; wait 0.1; show Hull");
		Assert.Contains ("Mast at (0.0, 0.0, 0.0) angles (0.0, 0.0, 6.0)", output);
		Assert.Contains ("Ship at (2.", output);
		Assert.NotEqual (Shows (output)[2].Split ('\n')[1], Shows (output)[3].Split ('\n')[1]);
		// One second into level 1 the windmill has turned to 51 degrees about y.
		Assert.Contains ("Windmill at (0.0, 0.0, 0.0) angles (0.0, 51.0, 0.0)", Play (Level (1) + "wait 1; show Windmill"));
	}
}
