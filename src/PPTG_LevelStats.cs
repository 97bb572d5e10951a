/*
 * Holds one level's settings, filled in the Inspector: vehicles, objective points, story and
 * mission text, instructions, reward points and time limit. The UI manager reads the text and
 * points fields through the game manager.
 */
using UnityEngine;

public class PPTG_LevelStats : MonoBehaviour {
    public GameObject[] LevelVehicles;
    public Transform[] LevelObjectives;
    public string storyTxt,missionTxt;
    public string[] objInstructions;
    public int levelPoints;
    public float levelTime;
    public bool isRefuelAnim;
    public GameObject animObj;
    public bool isUnloadVehicles;
    public GameObject dummyVehicle;
    public GameObject[] vehiclePosDuringLevel;
    public Transform[] newMidObjectives;
    public string[] newObjInstructions;
    public bool enableCity2;
}
