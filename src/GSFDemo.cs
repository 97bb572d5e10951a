/*
 * Forwards UI or scene events to the shared GameManager instance for completion, loss and timer
 * pausing.
 */
using UnityEngine;

public class GSFDemo : MonoBehaviour 
{
	public void TaskComplete()
	{
		GameManager.Instance.TaskComplete ();
	}

	public void GameLoose()
	{
		GameManager.Instance.GameLoose ();
	}

	public void PauseTimer()
	{
		GameManager.Instance.PauseTimer ();
	}

	public void ResumeTimer()
	{
		GameManager.Instance.ResumeTimer ();
	}
}
