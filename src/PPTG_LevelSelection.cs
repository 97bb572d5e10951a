/*
 * Runs a level-selection screen that steps through levels one at a time, showing each level's
 * picture, objective text, number and lock state. The point balance is kept in PlayerPrefs under
 * "PPTG_Reward"; it pays for unlocks and grows when a rewarded video completes. Each level's
 * unlock flag is stored under "PPTG_UnlockedLevels" followed by the level index. Start shows the
 * balance and then calls NextLevel, which moves levelNum from -1 to 0. Every move and every
 * purchase ends in UpdateLevelStatus, which refreshes the buttons. Playing stores the chosen index
 * and loads the gameplay scene asynchronously behind a loading dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class PPTG_LevelSelection : MonoBehaviour {

	[HideInInspector] public AsyncOperation asyncLevelLoad;
	private AudioSource myAudio;
	public Transform LoadingDailog;

	public Button[] levelBtns;

	int unlocklevels;
	public AudioClip clickSound;
	public Button leftBtn;
	public Button rightBtn;
	public Text cashText;
	public Sprite[] levelSprites;
	public string[] objectivesString;
	public Image levelImgComponent;
	public Text objTextComponent;
	public Text levelTxtComponent;
	public GameObject lockedImg;
	public GameObject unlockLevelBtn;
	public GameObject playLevelBtn;
	/// <summary>
	/// Starts at -1 so that the NextLevel call in Start lands on index 0. levelSprites,
	/// objectivesString and levelUnlockPrice are all indexed by this value.
	/// </summary>
	public int levelNum = -1;
	public int[] levelUnlockPrice;
	public GameObject notEnoughCashTxt;
	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource> ();
		ShowCash ();

		// This call must come after myAudio is assigned, because NextLevel plays the click sound.
		NextLevel ();
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start,"PPTG_LevelSelection");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void PlayClickSound(){
		myAudio.PlayOneShot (clickSound);
	}

	public void NextLevel(){
		
		PlayClickSound();
		levelNum++;
		// The objective header is hidden only for the first level.
		if (levelNum == 0) {
			GameObject.Find ("objHeader").GetComponent<Text> ().enabled = false;
		} else {
			GameObject.Find ("objHeader").GetComponent<Text> ().enabled = true;
		}
		levelImgComponent.sprite = levelSprites [levelNum];
		objTextComponent.text = objectivesString [levelNum];
		// The display is one-based, so index 0 shows "LEVEL : 1".
		levelTxtComponent.text = "LEVEL : " + (levelNum + 1); 
		UpdateLevelStatus ();
	}

	public void PrevLevel(){
		PlayClickSound();
		levelNum--;
		if(levelNum == 0){
			GameObject.Find ("objHeader").GetComponent<Text> ().enabled = false;
		}else{
			GameObject.Find ("objHeader").GetComponent<Text> ().enabled = true;
		}
		levelImgComponent.sprite = levelSprites [levelNum];
		objTextComponent.text = objectivesString [levelNum];
		levelTxtComponent.text = "LEVEL : " + (levelNum + 1); 
		UpdateLevelStatus ();
	}
		
	public void UnlockLevelViaCash(){
		PlayClickSound();
		// For example, with 700 points and a price of 500, the balance drops to 200 and this
		// level's flag becomes 1. With 400 points, the warning text appears instead.
		if(PlayerPrefs.GetInt("PPTG_Reward") >= levelUnlockPrice[levelNum])
		{
			PlayerPrefs.SetInt("PPTG_Reward",PlayerPrefs.GetInt("PPTG_Reward") - levelUnlockPrice[levelNum]);
			PlayerPrefs.SetInt ("PPTG_UnlockedLevels"+levelNum, 1);
			// Writes the reduced balance and the unlock flag to storage together.
			PlayerPrefs.Save();
			UpdateLevelStatus ();
			ShowCash();
		}else{
			notEnoughCashTxt.SetActive (true);
			// DisableTxt hides the warning again after two seconds.
			Invoke ("DisableTxt", 2);
		}
	
	}

	void DisableTxt(){
		notEnoughCashTxt.SetActive (false);
	}
	
	public void UpdateLevelStatus(){
		// GetInt returns 0 for a missing key, so an unset flag counts as locked. Level 0 is marked
		// unlocked here, so it never shows as locked.
		if (PlayerPrefs.GetInt ("PPTG_UnlockedLevels0") == 0) {
			PlayerPrefs.SetInt ("PPTG_UnlockedLevels0", 1);
		}
		if (PlayerPrefs.GetInt ("PPTG_UnlockedLevels"+levelNum) == 0) {
			playLevelBtn.SetActive (false);
			unlockLevelBtn.SetActive (true);
			unlockLevelBtn.transform.GetChild (0).GetComponent<Text> ().text = "UNLOCK FOR " +levelUnlockPrice[levelNum].ToString()+ "  Pts";
			lockedImg.gameObject.SetActive (true);
		} else {
			playLevelBtn.SetActive (true);
			unlockLevelBtn.SetActive (false);
			lockedImg.gameObject.SetActive (false);
		}

		// The left arrow is disabled at index 0 and the right arrow at index 12. Both are enabled
		// in between.
		if(levelNum == 0){
			leftBtn.interactable = false;
			rightBtn.interactable = true;
		}else if(levelNum == 12){
			leftBtn.interactable = true;
			rightBtn.interactable = false;
		}else{
			leftBtn.interactable = true;
			rightBtn.interactable = true;
		}

	}

	public void PlayGame(){
		PlayClickSound();
		// Stores the chosen index under PPTG_LevelSelected before the scene load starts.
		PlayerPrefs.SetInt("PPTG_LevelSelected",levelNum);
		StartCoroutine (Loading ("PPTG_GamePlay"));
		// An interstitial is shown only while the RemoveAds flag is 0, and only on Android, iPhone
		// or the Windows editor.
		if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsEditor) && PlayerPrefs.GetInt("RemoveAds") == 0){
			ConsoliAds.Instance.ShowInterstitial(1);
		}
	}

	public void BackToMenu(){
		PlayClickSound();
		StartCoroutine (Loading ("PPTG_MainMenu"));
	}

	public void ShowRewardedVideoFoCash(){
		PlayClickSound();
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ){
			ConsoliAds.Instance.ShowRewardedVideo (5);
			// Removing the handler before adding it leaves at most one subscription from this
			// component, even after repeated presses. One completed video therefore credits 500
			// points once.
			ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBackForCash;
			ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCallBackForCash;
		}
	}

	public void RewardedVideoCallBackForCash(){
		Time.timeScale = 1f;
		// For example, a balance of 200 becomes 700. The handler then unsubscribes itself.
		PlayerPrefs.SetInt ("PPTG_Reward", PlayerPrefs.GetInt("PPTG_Reward")+500);
		ShowCash ();
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBackForCash;
	}

	void OnDestroy(){
		// Drops the subscription so the static event stops calling into this destroyed component.
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBackForCash;
	}

	private void ShowCash(){
		cashText.text = "Pts : "+PlayerPrefs.GetInt("PPTG_Reward").ToString ();
	}

	public void FreeCashBtn(){
		// No completion handler is subscribed here, so this method credits no points itself.
		if (PlayerPrefs.GetInt ("RemoveAds") == 0) {
			ConsoliAds.Instance.ShowRewardedVideo (5);
		}
	}
		
	public void RemoveAds(){
		PlayClickSound();
		GSF_InAppController.Instance.BuyInAppProduct(0);
	}

	private IEnumerator Loading(string LevelName)
	{
		// The dialog is activated before the load starts. The coroutine ends when the load
		// operation completes.
		LoadingDailog.gameObject.SetActive (true);
		asyncLevelLoad = SceneManager.LoadSceneAsync (LevelName);
		yield return asyncLevelLoad;
	}
}
