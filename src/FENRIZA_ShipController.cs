using UnityEngine;

/// <summary>
/// Steers the ship from the input axes while controllsActive; steering is -1..1 and speed 0..1.
/// </summary>
public class FENRIZA_ShipController : MonoBehaviour {

	public float steering;
	public float speed;
	public bool controllsActive = true;
	public float turnRate = 40f;
	public float maxSpeed = 12f;

	void Update () {
		if (controllsActive) {
			steering = Mathf.Clamp (Input.GetAxis ("Horizontal"), -1, 1);
			speed = Mathf.Clamp01 (Input.GetAxis ("Vertical"));
		} else {
			steering = 0;
			speed = 0;
		}
		transform.Rotate (0, steering * turnRate * Time.deltaTime, 0);
		transform.position += transform.forward * (speed * maxSpeed * Time.deltaTime);
	}
}
