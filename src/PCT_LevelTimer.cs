using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level countdown shown as mm:ss. StartTimer only sets and shows the time; PCT_GameManager.StartTimerNow
/// clears stop, and past 0 the level is lost.
/// </summary>
public class PCT_LevelTimer : MonoBehaviour {
	public Text timerText;
	public float timeLeft;
	public bool stop = true;

	public void StartTimer (float from) {
		timeLeft = from;
		ShowTime ();
	}

	void Update () {
		if (stop) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft < 0) {
			timeLeft = 0;
			stop = true;
			PCT_GameManager.instance.GameOver ("lose");
		}
		ShowTime ();
	}

	void ShowTime () {
		timerText.text = string.Format ("{0:00}:{1:00}", Mathf.Floor (timeLeft / 60), Mathf.Floor (timeLeft % 60));
	}
}
