using UnityEngine;

public class FENRIZA_FollowCamera : MonoBehaviour {

	public Transform target;
	public Rigidbody car;
	public Transform[] cameraSwitchView;
	public Transform challengeTarget;
	public float smooth = 0.3f;                                 // A smoothing value for turning the follow camera.
	public float distance = 5.0f;
	public float height = 1.0f;

	public float Angle = 20.0f;
	public LayerMask lineOfSightMask = 0;                       // Layers to include in the line of sight check.

	public float mBusDistance;
	public float mBusHeight;

	public float mCarDistance;
	public float mCarHeight;

	private float yVelocity = 0.0f;                         // The current y velocity, from SmoothDampAngle.
	private float xVelocity = 0.0f;
	
	int Switch;
	
	float speed;

	Camera cam;

	// Use this for initialization
	void Start () {
		cam = GetComponent<Camera>();
	// Level 11 follows challengeTarget instead of the target assigned in the Inspector.
	if(GameManager.Instance.CurrentLevel.Equals(11)){
			target = challengeTarget;
		}
		if(target != null)
		car = target.gameObject.GetComponent<Rigidbody>();
	}
	
	/// <summary>
	/// Switch cycles 0..cameraSwitchView.Length: 0 is the chase view and n uses
	/// cameraSwitchView[n-1].
	/// </summary>
	public void CameraSwitch() {
		
		Switch ++;
		
		if(Switch > cameraSwitchView.Length) {
			Switch = 0;
		}
	}
	
	void Update () {
		// A deactivated target is dropped so the block below searches for a controller again.
		if(target != null)
		if (!target.gameObject.activeSelf) 
		{
			target = null;
			car = null;
		}
		
		if (!target) 
		{
			// With no controller in the scene the camera stays where it is this frame.
			if(FindObjectOfType<RCC_CarControllerV3>() == null)
			{
				//patch fix for cutscene errors
				return;
			}
			target = FindObjectOfType<RCC_CarControllerV3>().gameObject.transform;
			car = FindObjectOfType<RCC_CarControllerV3>().GetComponent<Rigidbody>();

			// A newly found target replaces any distance and height set earlier, such as by
			// FENRIZA_CamStats.
			if(target.name == "CarLoader") {
				distance = mBusDistance;
           		height = mBusHeight;
				Angle = 16.0f;
			}
			else {
				distance = mCarDistance;
           		height = mCarHeight;
				Angle = 12.45f;
			}
	    }

		if (target != null) 
		{            
			speed = car.velocity.magnitude;
			
			// FOV widens with speed: 60 at rest, 75 at 150 units/s, capped at 90 from 300.
			cam.fieldOfView = Mathf.Clamp(speed/10.0f + 60.0f, 60, 90);
			
			if(Switch == 0) {
				// Damp the y rotation of the current camera to the y rotation of the target.
				// SmoothDampAngle gradually changes an angle given a current velocity, a target, and a smoothing amount.
				float yAngle = Mathf.SmoothDampAngle (transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
				float xAngle = Mathf.SmoothDampAngle (transform.eulerAngles.x, target.eulerAngles.x+Angle, ref xVelocity, smooth);

				// Pitch is fixed at Angle; only yaw is damped toward the target.
				transform.eulerAngles = new Vector3(Angle, yAngle, 0.0f);

				Vector3 direction = (transform.rotation * - Vector3.forward);

				// Pulls the camera in front of geometry on lineOfSightMask so the target stays
				// visible.
				float distance = AdjustLineOfSight(target.position + new Vector3(0, height, 0), direction);
					transform.position = target.position
						+ new Vector3(0, height, 0) 
						+ (direction * distance);
			}
			else {
				// Position snaps to the view while rotation eases in at a rate of 5 per second.
				transform.position = cameraSwitchView[Switch-1].position;
				transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch-1].rotation, Time.deltaTime * 5);
			}
		}
	}
	
	public void GetCarObject() {
	
	}
	
	public void CamSwitch() {
		
		Switch ++;
		
		if(Switch > cameraSwitchView.Length) {
			Switch = 0;
		}
		
	}
	
	float AdjustLineOfSight(Vector3 target, Vector3 direction)
	{
		RaycastHit hit;
		// The ray length is the distance field, not the local copy in Update.
		if(Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value)) {
			return hit.distance;
		}
		else {
			return distance;
		}
	}
}
