/*
 * Handles the main menu: each button plays a click sound and then loads level selection, starts a
 * purchase or restore through GSF_InAppController, opens a store page or quits. It shows the point
 * balance shared under "PPTG_Reward". When a rewarded video completes, it credits 500 points. The
 * completion handler is subscribed when the video is requested and removed again on completion or
 * when the menu is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class PPTG_MainMenu : MonoBehaviour {

	[HideInInspector] public AsyncOperation asyncLevelLoad;

	public Transform LoadingDailog;

	public AudioClip clickSound;
	private AudioSource myAudio;
	public Text cashText;
	// Use this for initialization
	void Start () {
		myAudio = GetComponent<AudioSource> ();
		ShowCash ();
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start,"PPTG_MainMenu");
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void PlayClickSound(){
		myAudio.PlayOneShot (clickSound);
	}

	public void PlayButton(){
		PlayClickSound();
		StartCoroutine (Loading ("PPTG_LevelSelection"));
		// The interstitial appears only on Android or iPhone while the RemoveAds flag is 0. It is
		// requested just after the scene load has started.
		if((Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) && PlayerPrefs.GetInt("RemoveAds") == 0){
			ConsoliAds.Instance.ShowInterstitial(0);
		}
	}

	public void Restore(){
		PlayClickSound();
		GSF_InAppController.Instance.RestorePurchases ();
	}

	public void RemoveAds(){
		PlayClickSound();
		GSF_InAppController.Instance.BuyInAppProduct (0);
	}

	public void MoreGames(){
		PlayClickSound();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

	public void RateUs(){
		PlayClickSound();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.catchinggame");
	}

	public void QuitGame(){
		PlayClickSound();
		Application.Quit ();
	}

	public void ShowLeaderBoard(){
	}

	public void ShowRewardedVideoForCash(){
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			ConsoliAds.Instance.ShowRewardedVideo (5);
			// Removing the handler before adding it keeps a single subscription, so repeated
			// presses still credit 500 points per completed video.
			ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBackForCash;
			ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCallBackForCash;
		}
	}

	public void RewardedVideoCallBackForCash(){
		Time.timeScale = 1f;
		// For example, a balance of 300 becomes 800 before the text refreshes.
		PlayerPrefs.SetInt ("PPTG_Reward", PlayerPrefs.GetInt("PPTG_Reward")+500);
		ShowCash ();
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBackForCash;
	}

	void OnDestroy(){
		// Unsubscribes so the static event holds no reference to this destroyed menu.
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCallBackForCash;
	}


	private void ShowCash(){
		// Shows the bare number with no prefix.
		cashText.text = PlayerPrefs.GetInt("PPTG_Reward").ToString ();
	}

	private IEnumerator Loading(string LevelName)
	{
		// The dialog is shown before the load begins and stays up until the new scene replaces
		// this one.
		LoadingDailog.gameObject.SetActive (true);
		asyncLevelLoad = SceneManager.LoadSceneAsync (LevelName);
		yield return asyncLevelLoad;
	}
}
