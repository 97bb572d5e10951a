/*
 * Tests the PPTG game through the host: the main menu and its ad, purchase and link buttons, the
 * level picker and unlocking, the level start, objectives in order, the timer and pause. Points
 * are kept in PPTG_Reward. An unlocked level is stored as PPTG_UnlockedLevels followed by its
 * zero-based index, and the chosen level as PPTG_LevelSelected. Ads, purchases and rewarded videos
 * appear only as printed lines, some of them only once the platform is set to Android.
 */
using static HostRun;

public class PptgTests
{
	/// <summary>
	/// Index 3 is the fourth level. Closing both opening screens starts play, and the trailing
	/// separator lets more commands follow.
	/// </summary>
	const string StartLevel4 = "pref PPTG_LevelSelected 3; load PPTG_GamePlay; click CloseStoryButton; click CloseMissionButton; ";

	[Fact]
	public void MenuShowsPointsAndPlayOpensThePickerWithAnAdOnAndroid ()
	{
		// The interstitial shows on the way to the picker on Android. The last check leaves the
		// platform unset and finds no ad line.
		var output = Play ("pref PPTG_Reward 1200; load PPTG_MainMenu; platform Android; click PlayButton; show; wait 0.2; show");
		Assert.Contains ("CashText \"1200\"", output);
		Assert.Contains ("LoadingDialog \"Loading...\"", output);
		Assert.Contains ("Ads: interstitial 0", output);
		Assert.Contains ("Scene PPTG_LevelSelection", LastShow (output));
		Assert.DoesNotContain ("interstitial", Play ("load PPTG_MainMenu; click PlayButton"));
	}

	[Fact]
	public void RemoveAdsAndRestoreAreNotPaidAndAdsStay ()
	{
		// Purchases are not paid in the host, so both remove-ads clicks and restore report
		// failure, no RemoveAds pref is written, and Play still shows an interstitial.
		var output = Play ("platform Android; load PPTG_MainMenu; click RemoveAdsButton; click RestoreButton; load PPTG_LevelSelection; click RemoveAdsButton; prefs; click PlayButton");
		// Splitting on a text gives one more part than it has matches, so this counts exactly two
		// refusals.
		Assert.Equal (2, output.Split ("product 0 not paid").Length - 1);
		Assert.Contains ("nothing restored, not paid", output);
		Assert.DoesNotContain ("RemoveAds =", output);
		Assert.Contains ("Ads: interstitial 1", output);
	}

	[Fact]
	public void MoreGamesAndRateUsOpenTheirAddressesAndQuitQuits ()
	{
		var output = Play ("load PPTG_MainMenu; click MoreGamesButton; click RateUsButton; click QuitButton");
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/dev?id=", output);
		Assert.Contains ("Application.OpenURL https://play.google.com/store/apps/details?id=", output);
		Assert.Contains ("Application.Quit", output);
	}

	[Fact]
	public void RewardedVideoAddsFiveHundredOncePerVideoOnMobileOnly ()
	{
		// Each video adds 500. The menu shows 500, and after a second video the picker shows Pts :
		// 1000, which is also saved.
		var output = Play ("platform Android; load PPTG_MainMenu; click FreePointsButton; wait 0.1; wait 0.1; show; load PPTG_LevelSelection; click FreePointsButton; wait 0.1; show; prefs");
		Assert.Contains ("CashText \"500\"", output);
		Assert.Contains ("CashText \"Pts : 1000\"", output);
		Assert.Contains ("PPTG_Reward = 1000", output);
		// Clicks while offline do nothing. Only the two online clicks pay out, at 500 each, which
		// makes 1000.
		output = Play ("platform Android; offline; load PPTG_MainMenu; click FreePointsButton; online; click FreePointsButton; wait 0.1; offline; click FreePointsButton; load PPTG_LevelSelection; online; click FreePointsButton; wait 0.1; prefs");
		Assert.Contains ("PPTG_Reward = 1000", output);
		// Without the Android platform no rewarded video is asked for.
		Assert.DoesNotContain ("rewarded video", Play ("load PPTG_MainMenu; click FreePointsButton; wait 0.1"));
	}

	[Fact]
	public void PickerStepsThroughThirteenLevels ()
	{
		// The picker opens on level 1 with the left button off and the objective header's text
		// hidden.
		var first = Play ("load PPTG_LevelSelection; show");
		Assert.Contains ("LevelImage [Level1]", first);
		Assert.Contains ("objHeader (text hidden)", first);
		Assert.Contains ("LeftButton (not interactable)", first);
		Assert.Contains ("PlayButton", LastShow (first));
		// Twelve right clicks reach level 13, where the right button is off, a further click is
		// refused and the unlock price is 3000. After the two back commands, level 12 shows with
		// its objective header.
		var output = Play ("load PPTG_LevelSelection; " + string.Concat (Enumerable.Repeat ("click RightButton; ", 12)) + "show; click RightButton; click PrevLevel; call PPTG_LevelSelection.PrevLevel; show");
		Assert.Contains ("LEVEL : 13", output);
		Assert.Contains ("RightButton (not interactable)", output);
		Assert.Contains ("RightButton is not interactable", output);
		Assert.Contains ("UnlockText \"UNLOCK FOR 3000  Pts\"", output);
		Assert.Contains ("LevelText \"LEVEL : 12\"", LastShow (output));
		Assert.Contains ("objHeader \"OBJECTIVE\"", LastShow (output));
	}

	[Fact]
	public void UnlockingTakesThePriceOrShowsTheMessageForTwoSeconds ()
	{
		// With 200 points the unlock fails. The message is gone 2.1 seconds later, and neither the
		// points nor the unlocked levels change.
		var output = Play ("pref PPTG_Reward 200; load PPTG_LevelSelection; click RightButton; click UnlockButton; show; wait 2.1; show; prefs");
		Assert.Contains ("NotEnoughPoints", output);
		Assert.DoesNotContain ("NotEnoughPoints", LastShow (output));
		Assert.Contains ("PPTG_Reward = 200", output);
		Assert.DoesNotContain ("PPTG_UnlockedLevels1", output);
		// Unlocking the third level (index 2) costs 500, so 1200 becomes Pts : 700. The unlock
		// button then goes away.
		output = Play ("pref PPTG_Reward 1200; load PPTG_LevelSelection; click RightButton; click RightButton; click UnlockButton; show; prefs");
		Assert.Contains ("CashText \"Pts : 700\"", output);
		Assert.Contains ("PPTG_UnlockedLevels2 = 1", output);
		Assert.DoesNotContain ("UnlockButton", LastShow (output));
	}

	[Fact]
	public void PlayingSavesTheSelectionAndLoadsTheLevelAndBackReturns ()
	{
		// With the second level unlocked, Play saves index 1 and loads Level2 behind the loading
		// dialog.
		var output = Play ("pref PPTG_UnlockedLevels1 1; load PPTG_LevelSelection; click RightButton; click PlayButton; show; wait 0.2; show; prefs");
		Assert.Contains ("LoadingDialog", output);
		Assert.Contains ("Level2", LastShow (output));
		Assert.Contains ("PPTG_LevelSelected = 1", output);
		Assert.Contains ("Scene PPTG_MainMenu", Play ("load PPTG_LevelSelection; click BackButton; wait 0.2; show"));
	}

	[Fact]
	public void LevelStartsWithItsVehicleStoryMissionThenTimer ()
	{
		// Level index 2 uses the airplane. One second after the story and mission screens are
		// closed, the timer reads 01:18.
		var output = Play ("pref PPTG_LevelSelected 2; load PPTG_GamePlay; show; show Airplane; wait 2.5; show; click CloseStoryButton; wait 1.5; show; click CloseMissionButton; wait 1; show");
		Assert.Contains ("AirplaneCamera", output);
		Assert.Contains ("AeroplaneController on", output);
		Assert.Contains ("StoryText \" A parcel must cross the bay. Fly the airplane to the drop points.\"", output);
		Assert.Contains ("MissionText \" Reach 2 checkpoints by airplane.\"", output);
		Assert.Contains ("TimerText \"01:18\"", LastShow (output));
		Assert.DoesNotContain ("MissionScreen", LastShow (output));
	}

	[Fact]
	public void ObjectivesInOrderSwapVehiclesThenWinAddsPointsAndUnlocksTheNext ()
	{
		// The car reaches the first objective, then the bike the second and third. The win screen
		// comes between 1.9 and 2.1 seconds later and adds 250 to the 300 points, and level index
		// 4 is unlocked.
		var output = Play ("pref PPTG_Reward 300; " + StartLevel4 + "enter Objective1 Car; show; enter Objective2 Bike; enter Objective3 Bike; wait 1.9; show; wait 0.2; show; prefs");
		Assert.Contains ("BikeControls", output);
		Assert.Contains ("Objective2", output);
		Assert.DoesNotContain ("WinScreen", output.Substring (0, output.LastIndexOf ("> show")));
		Assert.Contains ("WinRewardText \"You have earned 250 Pts\"", LastShow (output));
		Assert.Contains ("PPTG_Reward = 550", output);
		Assert.Contains ("PPTG_UnlockedLevels4 = 1", output);
		Assert.DoesNotContain ("CompleteScreen", output);
	}

	[Fact]
	public void TheThirteenthLevelShowsTheCompleteScreenAndHasNoNextLevel ()
	{
		// The last level, index 12, ends on the complete screen and saves no further unlock.
		// NextLevelButton then prints Game Ended.
		var output = Play ("pref PPTG_LevelSelected 12; load PPTG_GamePlay; enter Objective1 Airplane; enter Objective2 Airplane; wait 2.1; show; prefs; click NextLevelButton; wait 0.2");
		Assert.Contains ("CompleteScreen", output);
		Assert.DoesNotContain ("PPTG_UnlockedLevels13", output);
		Assert.Contains ("Game Ended", output);
	}

	[Fact]
	public void TimerRunningOutShowsTheLoseScreenTwoSecondsLater ()
	{
		// After StartTimer 1 the lose screen is absent at 2.9 seconds and present at 3.3, about
		// two seconds after the time runs out.
		var output = Play (StartLevel4 + "call PPTG_LevelTimer.StartTimer 1; wait 2.9; show; wait 0.4; show");
		Assert.DoesNotContain ("LoseScreen", output.Substring (0, output.LastIndexOf ("> show")));
		Assert.Contains ("LoseScreen", LastShow (output));
		Assert.Contains ("TimerText \"00:00\"", LastShow (output));
		Assert.Contains ("PPTG_Level 4 Lose", output);
	}

	[Fact]
	public void PauseFreezesAndMutesAndTheScreensNavigate ()
	{
		// After the car reaches the first objective the bike takes over. The pause holds the timer
		// at 01:28 over two seconds. After resuming, the car stays off and muted while the bike's
		// audio is unmuted, and two seconds bring the timer to 01:26.
		var output = Play (StartLevel4 + "wait 1; enter Objective1 Car; click PauseButton; show; show Bike; wait 2; show; click ResumeButton; show Car; show Bike; wait 2; show");
		Assert.Contains ("TimerText \"01:28\"", output.Substring (output.IndexOf ("PauseScreen")));
		Assert.DoesNotContain ("AudioSource on\n", Shows (output)[1]);
		Assert.Contains ("RCC_CarControllerV3 off\n  AudioSource on muted", Shows (output)[3]);
		Assert.DoesNotContain ("muted", Shows (output)[4]);
		Assert.Contains ("TimerText \"01:26\"", LastShow (output));
		// From pause, Home leads to MainGameSelection and Restart reloads Level4. After a win,
		// NextLevelButton loads Level5.
		Assert.Contains ("Scene MainGameSelection", Play (StartLevel4 + "click PauseButton; click HomeButton; wait 0.2; show"));
		Assert.Contains ("Level4", LastShow (Play (StartLevel4 + "click PauseButton; click RestartButton; wait 0.2; show")));
		Assert.Contains ("Level5", LastShow (Play (StartLevel4 + "enter Objective1 Car; enter Objective2 Bike; enter Objective3 Bike; wait 2.1; click NextLevelButton; wait 0.2; show")));
	}
}
