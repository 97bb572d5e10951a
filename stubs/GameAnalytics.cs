// Stand-in for the GameAnalytics SDK: a progression event is logged, nothing is sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Start }

	public static class GameAnalytics
	{
		public static void NewProgressionEvent (GAProgressionStatus progressionStatus, string progression)
		{
			Debug.Log ("GameAnalytics: " + progressionStatus + " " + progression);
		}
	}
}
