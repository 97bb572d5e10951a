/*
 * Parks the player's car or ship once it has stayed in this trigger for two seconds: it freezes
 * the vehicle with high drag, turns off its controls, fades the screen and asks PCT_GameManager
 * for the next objective. OnSpot is cleared on exit, so a vehicle that leaves during the delay is
 * not parked, and once lets each spot advance the objective a single time.
 */
using UnityEngine;

public class PCT_CheckParkingSpot : MonoBehaviour {

	bool OnSpot;
	bool once =true;
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "PCT_Ship") {
			OnSpot = true;

			// Each entry schedules another Park call, and Park acts only if OnSpot is still true
			// when it runs.
			Invoke ("Park", 2f);
		}
	}

	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "PCT_Ship") {

			OnSpot = false;
		}
	}

	void Park(){
		if (OnSpot) {
			OnSpot = false;
			if (PCT_GameManager.instance.activeVehicle.name != "PCT_Ship") {
				PCT_GameManager.instance.activeVehicle.GetComponent<Rigidbody> ().drag = 3000f;
				PCT_GameManager.instance.activeVehicle.GetComponent<RCC_CarControllerV3> ().canControl = false;
				PCT_GameManager.instance.activeVehicle.GetComponent<RCC_CarControllerV3> ().enabled = false;

				// By 0.9 s NewObjective (0.6 s) has run UpdateObjective, which moved the parked
				// car and this spot into previousVehicle and previousParkingSpot, so DelayParking
				// snaps that car onto this spot.
				Invoke ("DelayParking", 0.9f);

				Fader.Instance.FadeIn (0.3f);
			} else {
				PCT_GameManager.instance.activeVehicle.GetComponent<Rigidbody> ().drag = 3000f;
					// The ship only loses its movement script and is not repositioned.
					PCT_GameManager.instance.activeVehicle.GetComponent<PCT_ShipMovement> ().enabled = false;
			}
			Invoke ("NewObjective", 0.6f);
		}
	}

	void DelayParking(){
		// The car keeps its own height and takes only the spot's x and z, so it is not sunk into
		// or lifted above the ground.
		Vector3 pos = new Vector3 (
			PCT_GameManager.instance.previousParkingSpot.GetComponent<Transform> ().position.x,
			PCT_GameManager.instance.previousVehicle.GetComponent<Transform> ().position.y,
			PCT_GameManager.instance.previousParkingSpot.GetComponent<Transform> ().position.z);

		PCT_GameManager.instance.previousVehicle.GetComponent<Transform> ().position = pos;
		PCT_GameManager.instance.previousVehicle.GetComponent<Transform> ().rotation = PCT_GameManager.instance.previousParkingSpot.GetComponent<Transform> ().rotation;
		PCT_GameManager.instance.uiManager.StopResumeVehicleSounds (PCT_GameManager.instance.previousVehicle, true);

	}

	void NewObjective(){
		if (once) {
			once = false;
			PCT_GameManager.instance.UpdateObjective ();
		}
	}
}
