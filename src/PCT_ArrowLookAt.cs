using UnityEngine;

/// <summary>
/// Points the vehicle's arrow at the active parking spot.
/// </summary>
public class PCT_ArrowLookAt : MonoBehaviour {

	void Update () {
		transform.LookAt (PCT_GameManager.instance.activeParkingSpot.transform);
	}
}
