/*
 * Static ad hooks; the game controller's ShowAds passes a sequence number and a label naming the
 * current level.
 */
using UnityEngine;

public class GSF_AdsManager
{
	public static void ShowAdvertisement(int sequenceID, string SceneName)
	{
	
	}

	public static void ShowBanner()
	{

	}

	public static void HideBanner()
	{

	}

	public static void RemoveAdvertisements()
	{

	}
}
