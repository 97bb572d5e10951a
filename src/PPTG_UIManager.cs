/*
 * Runs the in-level UI: pausing and resuming with muted audio, reloading scenes behind a loading
 * screen, and switching the control canvas and camera for car, bike or airplane. It also plays the
 * win or lose sequence, which adds points and unlocks the next level in PlayerPrefs. The level
 * intro runs in a fixed order: ShowStoryInstructions, then CloseStoryInstructions, which opens the
 * mission text. CloseMissionInstructions then starts the level timer through the game manager.
 * Most methods reach the scene through the PPTG_GameManager singleton and its active player.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;

public class PPTG_UIManager : MonoBehaviour {

    /// <summary>
    /// ActivateControls has no case for myDefault, so passing it changes nothing.
    /// </summary>
    public enum Controls
    {
        bike,
        car,
        airplane,
        myDefault,
    }

    /// <summary>
    /// Kept so Loading can yield on the running scene load.
    /// </summary>
    private AsyncOperation loadScene;
    public AutoCam airplane_cam;
    public RCC_Camera rcc_cam;
    public BikeCamera bike_cam;
    /// <summary>
    /// ActivateControls uses index 0 for the car, 1 for the bike and 2 for the airplane.
    /// DeactiveAllControls hides every entry.
    /// </summary>
    public GameObject[] controlsCanvas;
    public Image parkingFillImg, refuelFillImg;
    public GameObject pauseScreen, storyScreen, loadingScreen, gameWinScreen, gameLoseScreen, gameCompleteScreen, missionInstructionScreen;
    [HideInInspector]
    public AudioSource myAudio;
    /// <summary>
    /// Muted on pause and game over, and unmuted on resume.
    /// </summary>
    public AudioSource[] stopAudios;
    public AudioClip blastSFX, gameWinAudio, gameLoseAudio, clickAudio,tickTextAudio;
    public GameObject nextLevelBtn;
    public Text winRewardTxt,storyTxtBox,missionTxtBox;
    public AudioSource[] carAudios;
    /// <summary>
    /// Handles to the typing coroutines, so the close methods can stop the text mid-way.
    /// </summary>
    private Coroutine storyCoroutine,missionCoroutine;
    void Start()
    {
        // PlaySound depends on this lookup, so it fails if called before Start runs.
        myAudio = GetComponent<AudioSource>();
    }

    public void PlaySound(AudioClip myClip)
    {
        myAudio.PlayOneShot(myClip);
    }

    //lets pause the game...
    public void OnPause()
    {
        PlaySound(clickAudio);
        StopAllAudios();
        // A time scale of zero freezes deltaTime-driven code such as the level timer, and scaled
        // waits such as TextTyper's. OnResume, OnRestart and GotoHome set it back to 1.
        Time.timeScale = 0;
        pauseScreen.SetActive(true);
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // A missing RemoveAds key reads as 0, so ads show until that key is set to a non-zero
            // value.
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                ConsoliAds.Instance.ShowInterstitial(2);
            }
        }
    }

    //lets resume...
    public void OnResume()
    {
        PlaySound(clickAudio);
        Time.timeScale = 1;
        ResumeAllAudios();
        pauseScreen.SetActive(false);
    }

    //lets restart racing...
    public void OnRestart()
    {
        PlaySound(clickAudio);
        // Time scale carries over across scene loads, so restoring it here keeps the reloaded
        // level from starting frozen.
        Time.timeScale = 1;
        DeActiveAllScreens();
        StartCoroutine(Loading("PPTG_GamePlay"));
    }

    //go to home
    public void GotoHome()
    {
        PlaySound(clickAudio);
        Time.timeScale = 1;
        DeActiveAllScreens();
        StartCoroutine(Loading("MainGameSelection"));
    }

    //goto next level...
    public void NextLevel()
    {
        PlaySound(clickAudio);
        int levelNum = PlayerPrefs.GetInt("PPTG_LevelSelected");
        levelNum++;
        // Caps play at level 12, e.g. selected 11 becomes 12 and loads, while selected 12 becomes
        // 13 and only logs.
        if (levelNum < 13)
        {
            PlayerPrefs.SetInt("PPTG_LevelSelected", levelNum);
            StartCoroutine(Loading("PPTG_GamePlay"));
        }

        else
        {
            print("Game Ended");
        }
    }

    private void StopAllAudios() {
        for (int i = 0; i < stopAudios.Length; i++)
        {
            stopAudios[i].mute = true;
        }
		// The active vehicle's own sounds are muted through the game manager as well.
		PPTG_GameManager.instance.StopResumeVehicleSounds(PPTG_GameManager.instance.activePlayer,true);
    }

    private void ResumeAllAudios()
    {
        for (int i = 0; i < stopAudios.Length; i++)
        {
            stopAudios[i].mute = false;
        }
        PPTG_GameManager.instance.StopResumeVehicleSounds(PPTG_GameManager.instance.activePlayer, false);
    }

    public void ActivateControls(Controls state)
    {
        // Each case first hides every canvas and camera, so only the chosen vehicle's set stays
        // active.
        switch(state)
        {
            case Controls.car:
                DeactiveAllControls();
                controlsCanvas[0].SetActive(true);
                rcc_cam.gameObject.SetActive(true);
                // The camera is pointed at the current active player before its controller is
                // enabled.
                SetNewPlayerCar();
                PPTG_GameManager.instance.activePlayer.GetComponent<RCC_CarControllerV3>().enabled = true;
                PPTG_GameManager.instance.activePlayer.GetComponent<RCC_CarControllerV3>().canControl = true;
                // Replaces carAudios with the active car's child sources, which are then switched
                // on.
                carAudios = PPTG_GameManager.instance.activePlayer.GetComponentsInChildren<AudioSource>();
                foreach (AudioSource carAudio in carAudios)
                {
                    carAudio.enabled = true;
                }
                break;
            case Controls.bike:
                DeactiveAllControls();
                controlsCanvas[1].SetActive(true);
                bike_cam.gameObject.SetActive(true);
                bike_cam.SetNewBikeTarget();
                PPTG_GameManager.instance.activePlayer.GetComponent<BikeControl>().activeControl = true;
                PPTG_GameManager.instance.activePlayer.GetComponent<BikeControl>().bikeSounds.nitro.enabled = true;
                PPTG_GameManager.instance.activePlayer.GetComponent<BikeControl>().bikeSounds.lowCrash.enabled = true;
                PPTG_GameManager.instance.activePlayer.GetComponent<BikeControl>().bikeSounds.LowEngine.enabled = true;
                PPTG_GameManager.instance.activePlayer.GetComponent<BikeControl>().bikeSounds.IdleEngine.enabled = true;
                PPTG_GameManager.instance.activePlayer.GetComponent<BikeControl>().bikeSounds.HighEngine.enabled = true;
                PPTG_GameManager.instance.activePlayer.GetComponent<BikeControl>().bikeSounds.switchGear.enabled = true;
                break;
            case Controls.airplane:
                DeactiveAllControls();
                controlsCanvas[2].SetActive(true);
                airplane_cam.gameObject.SetActive(true);
                // The airplane camera follows the player's first child transform, not its root.
                airplane_cam.SetTarget(PPTG_GameManager.instance.activePlayer.transform.GetChild(0));
                // Turning off kinematic lets physics move the plane again.
                PPTG_GameManager.instance.activePlayer.GetComponent<Rigidbody>().isKinematic = false;
                PPTG_GameManager.instance.activePlayer.GetComponent<AeroplaneController>().enabled = true;
                PPTG_GameManager.instance.activePlayer.GetComponent<AeroplaneUserControl4Axis>().enabled = true;
                break;
        }
    }

    private void DeactiveAllControls() {
        for (int i = 0; i < controlsCanvas.Length; i++)
        {
            controlsCanvas[i].SetActive(false);
        }
        rcc_cam.gameObject.SetActive(false);
        bike_cam.gameObject.SetActive(false);
        airplane_cam.gameObject.SetActive(false);
    }

    public void SetNewPlayerCar() {
        rcc_cam.playerCar = PPTG_GameManager.instance.activePlayer.GetComponent<RCC_CarControllerV3>();
        rcc_cam.GetTarget();
    }
    

    /// <summary>
    /// Leaves the story, mission and game-complete screens as they are.
    /// </summary>
    private void DeActiveAllScreens() {
        pauseScreen.SetActive(false);
        gameWinScreen.SetActive(false);
        gameLoseScreen.SetActive(false);
        loadingScreen.SetActive(false);
    }

    /// <summary>
    /// status true means a win and false a loss. The timer and sounds stop at once, and the result
    /// appears after the delay, which counts in scaled time.
    /// </summary>
    public IEnumerator GameOverCalling(bool status,float delay) {
        StopAllAudios();
        PPTG_GameManager.instance.timerScript_Ref.stop = true;
		PPTG_GameManager.instance.StopResumeVehicleSounds(PPTG_GameManager.instance.activePlayer, true);
        yield return new WaitForSeconds(delay);
        if (status)
        {
            myAudio.PlayOneShot(gameWinAudio);
            gameWinScreen.SetActive(true);
            // Adds to a running total, e.g. stored 500 plus levelPoints 200 saves 700.
            PlayerPrefs.SetInt("PPTG_Reward", PlayerPrefs.GetInt("PPTG_Reward") + PPTG_GameManager.instance.levelStats_Ref.levelPoints);
            PlayerPrefs.Save();
            winRewardTxt.text = "You have earned " + PPTG_GameManager.instance.levelStats_Ref.levelPoints.ToString() + " Pts";
            // Level 12 is the last, so it shows the game-complete screen instead of unlocking
            // another level.
            if (PPTG_GameManager.instance.currentLevelNum != 12)
            {
                UnlockLevel();
            }
            else
            {
                gameCompleteScreen.SetActive(true);
            }
            // The outcome is carried only in the event name's suffix; both branches send the same
            // progression status.
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "PPTG_Level " + PPTG_GameManager.instance.levelForGA + " Win");
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (PlayerPrefs.GetInt("RemoveAds") == 0)
                {
                    ConsoliAds.Instance.ShowInterstitial(3);
                }
            }
        }
        else
        {
            myAudio.PlayOneShot(gameLoseAudio);
            gameLoseScreen.SetActive(true);
            GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "PPTG_Level " + PPTG_GameManager.instance.levelForGA + " Lose");
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (PlayerPrefs.GetInt("RemoveAds") == 0)
                {
                    ConsoliAds.Instance.ShowInterstitial(4);
                }
            }
        }
    }

    /// <summary>
    /// Marks the next level as open, e.g. currentLevelNum 4 sets PPTG_UnlockedLevels5 to 1. It
    /// writes only when the key is still 0.
    /// </summary>
    void UnlockLevel() {
        if (PlayerPrefs.GetInt("PPTG_LevelSelected") != 12)
        {
            if (PlayerPrefs.GetInt("PPTG_UnlockedLevels" + (PPTG_GameManager.instance.currentLevelNum + 1)) == 0)
            {
                PlayerPrefs.SetInt("PPTG_UnlockedLevels" + (PPTG_GameManager.instance.currentLevelNum + 1), 1);
            }
        }
    }

    public void ShowStoryInstructions() {
        storyScreen.SetActive(true);
        // The handle is stored so closing the screen can cut typing short.
        storyCoroutine = StartCoroutine(TextTyper(PPTG_GameManager.instance.levelStats_Ref.storyTxt, storyTxtBox));
    }

    public void CloseStoryInstructions() {
        storyScreen.SetActive(false);
        StopCoroutine(storyCoroutine);
		// Closing the story always leads straight into the mission text.
		ShowMissionInstructions ();
    }

    public void ShowMissionInstructions() {
        PPTG_GameManager.instance.myMainCanvas.GetComponent<AudioSource>().enabled = true;
        missionInstructionScreen.SetActive(true);
        missionCoroutine = StartCoroutine(TextTyper(PPTG_GameManager.instance.levelStats_Ref.missionTxt, missionTxtBox));
    }

    public void CloseMissionInstructions() {
        StopCoroutine(missionCoroutine);
        missionInstructionScreen.SetActive(false);
        // The level clock only starts once the mission screen is dismissed.
        PPTG_GameManager.instance.StartTimerNow();
    }

    /// <summary>
    /// Appends one character every 0.02 s with a tick sound, so 50 characters take about 1 s after
    /// the first wait. The text starts from a single space, so it shows with a leading space.
    /// </summary>
    public IEnumerator TextTyper(string instructions,Text textBox)
    {
        yield return new WaitForSeconds(0.02f);
        textBox.gameObject.SetActive(true);
        textBox.text = " ";
        foreach (char characters in instructions)
        {
            textBox.text += characters;
            PlaySound(tickTextAudio);
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// LoadSceneAsync with no mode replaces the current scene, so this coroutine ends with it.
    /// Until then the loading screen stays visible.
    /// </summary>
    IEnumerator Loading(string sceneName) {
        loadingScreen.SetActive(true);
        loadScene = SceneManager.LoadSceneAsync(sceneName);
        yield return loadScene;
    }
} 
