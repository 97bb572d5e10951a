// Stand-in for the bike controller parts: the control flag, the bike's sounds and its camera's
// target; no riding is simulated.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
	[System.Serializable]
	public class BikeSounds { public AudioSource nitro, lowCrash, LowEngine, IdleEngine, HighEngine, switchGear; }

	public bool activeControl;
	public BikeSounds bikeSounds = new BikeSounds ();
}

public class BikeCamera : MonoBehaviour
{
	public Transform target;

	public void SetNewBikeTarget () { target = FindObjectOfType<BikeControl> ().transform; }
}
