// Stand-in for the Realistic Car Controller parts: the car's control flag, its sounds and its
// camera's target; no driving is simulated.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public bool canControl;

	public void StopCarSound () { MuteAudio (true); }
	public void ResumeCarSound () { MuteAudio (false); }
	void MuteAudio (bool mute) { foreach (var source in GetComponentsInChildren<AudioSource> ()) source.mute = mute; }
	public void ResetNow () { GetComponent<Rigidbody> ().velocity = Vector3.zero; }
}

public class RCC_Camera : MonoBehaviour
{
	public RCC_CarControllerV3 playerCar;

	public void SetCar (GameObject car) { playerCar = car.GetComponent<RCC_CarControllerV3> (); }
	public void GetTarget () { }
}

public class RCC_Settings
{
	public enum ControllerType { Mobile }
	public static readonly RCC_Settings Instance = new RCC_Settings ();
	public ControllerType controllerType;
}
