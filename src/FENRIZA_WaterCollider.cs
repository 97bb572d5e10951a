/*
 * Ends the game the first time a car, bike or truck enters this water trigger, and freezes that
 * vehicle's rigidbody if it has one.
 */
using UnityEngine;

public class FENRIZA_WaterCollider : MonoBehaviour
{
	private bool isGameover;

	public void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Car" || other.gameObject.tag == "Bike" || other.gameObject.tag == "Truck")   // Player Gameover
		{
			if (!isGameover)
			{
				isGameover = true;

				if (other.gameObject.GetComponent<Rigidbody>() != null)
				{
					other.gameObject.GetComponent<Rigidbody>().isKinematic = true;
				}
				GameManager.Instance.GameLoose();
			}
		}
	}
}
