/*
 * Holds objective GameObjects and a levelTime set in the inspector, with no logic.
 */
using UnityEngine;

public class PCT_Objectives : MonoBehaviour {

	public GameObject[] objectives;
	public float levelTime;
}
