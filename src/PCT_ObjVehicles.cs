/*
 * Holds an array of GameObjects set in the inspector, with no logic.
 */
using UnityEngine;

public class PCT_ObjVehicles : MonoBehaviour {

	public GameObject[] objectivesVehicles;
}
