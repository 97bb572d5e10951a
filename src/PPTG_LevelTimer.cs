/*
 * Counts a level time limit down every frame once StartTimer is called and shows it in a UI text
 * as MM:SS. When time runs out it stops, flags the game as over in the game manager and starts the
 * lose sequence with a 2-second delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class PPTG_LevelTimer : MonoBehaviour {
    private float minutes, seconds;
    private string minuteText, secondsText;
    public Text timerText;
    
    private float totalTime;

    /// <summary>
    /// Starts stopped, so nothing counts down until StartTimer is called.
    /// </summary>
    public float timeLeft = 180f;
    public bool stop = true;
    
    public void StartTimer(float from) {
        stop = false;
        timeLeft = from;
        totalTime = from;
        // Calling Update directly draws the starting time at once instead of waiting for the next
        // frame.
        Update();
    }

    void Update()
    {
        if (stop)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        minutes = Mathf.Floor(timeLeft / 60);
        seconds = Mathf.Floor(timeLeft % 60);
        if (seconds > 59) {
            seconds = 59;
        }
        // Minutes only turns negative once timeLeft drops below zero, e.g. -0.1 / 60 floors to -1;
        // this branch then runs once, because stop blocks later frames.
        if (minutes < 0) {
            stop = true;
            minutes = 0;
            seconds = 0;
            PPTG_GameManager.instance.gameOver = true;
            StartCoroutine(PPTG_GameManager.instance.uiMan_Ref.GameOverCalling(false, 2f));
        }
        
        if (minutes < 10)
        {
            minuteText = "0" + minutes;
        }
        else
        {
            minuteText = minutes.ToString();
        }

        if (seconds < 10)
        {
            secondsText = "0" + seconds;
        }
        else
        {
            secondsText = seconds.ToString();
        }
        timerText.text =minuteText + ":" + secondsText;
    }

}
