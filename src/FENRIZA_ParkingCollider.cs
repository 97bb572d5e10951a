/*
 * Parks a vehicle that comes to rest inside this trigger: cars, trucks and bikes once their speed
 * drops below 0.1, ships as soon as they are inside. The vehicle's rigidbody is made kinematic,
 * and then Park plays the checkpoint sound, removes this trigger's minimap marker and calls
 * TaskComplete on the game manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FENRIZA_ParkingCollider : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}

	public void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Car" || other.gameObject.tag == "Truck" || other.gameObject.tag == "Bike")
		{
			if (other.gameObject.GetComponent<Rigidbody>().velocity.magnitude < 0.1f)
			{
				// OnTriggerStay runs every physics step, so the kinematic flag also marks a
				// vehicle as already parked and keeps Park from starting twice.
				if (other.gameObject.GetComponent<Rigidbody>().isKinematic == false)
				{
					other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
					StartCoroutine(Park(other.gameObject));
				}
			}

		}


		if (other.gameObject.tag == "Ship")
		{
			if (other.gameObject.GetComponent<Rigidbody>().isKinematic == false)
			{
				other.gameObject.GetComponent<Rigidbody>().isKinematic = true;

				// Ship controls are switched off so the player cannot steer the frozen ship.
				if (other.gameObject.GetComponent<FENRIZA_ShipController>().controllsActive == true)
				{
					other.gameObject.GetComponent<FENRIZA_ShipController>().controllsActive = false;
				}

				StartCoroutine(Park(other.gameObject));
			}
		}
	}

	IEnumerator Park(GameObject vehicle)
	{
		GameObject.Find ("CheckPoint").GetComponent<AudioSource> ().Play ();
		// With more than one objective, the vehicle is hidden between a 1-second fade in and fade
		// out, 2 seconds apart; otherwise it stays visible and the wait is 1 second.
		if (GameManager.Instance.Objectives > 1) 
		{
			Fader.Instance.FadeIn (1f);
			yield return new WaitForSeconds (2f);
			vehicle.SetActive (false);
			Fader.Instance.FadeOut (1f);
		} else {
			yield return new WaitForSeconds (1);
		} 
		if(GetComponent<bl_MiniMapItem>() != null){
			GetComponent<bl_MiniMapItem>().DestroyItem (true);
		}
		
		GameManager.Instance.TaskComplete ();
	}
}
