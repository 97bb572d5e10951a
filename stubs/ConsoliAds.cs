// Stand-in for the ConsoliAds ad service, which can't be had here: no ad is shown, each request is
// logged, and a rewarded video counts as watched to the end one frame after it was asked for. As
// on a device, a video fails without the network, and one asked for while another shows is refused.
using System;
using UnityEngine;

public enum Placement { LEVELEND, LEVELEND2 }

public class ConsoliAds
{
	public static readonly ConsoliAds Instance = new ConsoliAds ();
	public static event Action onRewardedVideoAdCompletedEvent;
	bool showing;

	public void ShowInterstitial (int sceneIndex) { Debug.Log ("Ads: interstitial " + sceneIndex); }
	public void ShowInterstitial (Placement placement) { Debug.Log ("Ads: interstitial " + placement); }

	public void ShowRewardedVideo (int sceneIndex)
	{
		Debug.Log ("Ads: rewarded video " + sceneIndex);
		if (Application.internetReachability == NetworkReachability.NotReachable || showing) {
			Debug.Log (showing ? "Ads: a rewarded video is already showing" : "Ads: rewarded video failed, no network");
			return;
		}
		showing = true;
		Engine.NextFrame (() => {
			showing = false;
			Debug.Log ("Ads: rewarded video completed");
			onRewardedVideoAdCompletedEvent?.Invoke ();
		});
	}
}
