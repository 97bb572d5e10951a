/*
 * Groups the game's dialogue panels, timer object and on-screen text references so they can be
 * assigned together in the Unity Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Without this attribute, Unity would not serialize these fields when the class is used as a field
/// of a component.
/// </summary>
[System.Serializable]
public class Game_Dialogues  {
	public GameObject LevelComplete;
	public GameObject FinalComplete;
	public GameObject LevelFailed;
	public GameObject GameExit;
	public GameObject PauseMenu;
	public GameObject HelpScreen;
	public GameObject LoadingScreen;
	public GameObject challenge_WinScreen;
	public GameObject challenge_LoseScreen;
	public GameObject Timer;
	public Text Timer_txt;
	public Text InstructionText;
}
