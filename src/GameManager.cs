using UnityEngine;

/// <summary>
/// Session state of the GSF game. A plain class, so it lives across scene loads; Objectives is the
/// number of objectives still left in the running level.
/// </summary>
public class GameManager
{
	static GameManager instance;

	public static GameManager Instance
	{
		get
		{
			if (instance == null) instance = new GameManager ();
			return instance;
		}
	}

	public int CurrentLevel = 1;

	public int CurrentPlayer;

	public int SessionStatus;

	public int Objectives;

	public bool Initialized;

	public string GameStatus;

	public void TaskComplete ()
	{
		Objectives--;
		Object.FindObjectOfType<GSF_GameController> ().OnLevelCheck ();
	}

	public void GameLoose ()
	{
		GameStatus = "Loose";
		Object.FindObjectOfType<GSF_GameController> ().OnLevelCheck ();
	}

	public void PauseTimer ()
	{
		Object.FindObjectOfType<GSF_GameController> ().TimerPaused = true;
	}

	public void ResumeTimer ()
	{
		Object.FindObjectOfType<GSF_GameController> ().TimerPaused = false;
	}
}
