/*
 * At start, pushes this object's distance and height onto the follow camera.
 */
using UnityEngine;

public class FENRIZA_CamStats : MonoBehaviour {

	public FENRIZA_FollowCamera carCam;
	public float distance = 3f;
	public float height = 3f;
	void Start () {
		carCam.distance = distance;
		carCam.height = height;
	}
}
