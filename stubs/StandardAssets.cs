// Stand-in for Unity's Standard Assets camera and aeroplane parts: components that are switched
// on and a camera target; no flight is simulated.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	public class AutoCam : MonoBehaviour
	{
		public Transform target;
		public void SetTarget (Transform newTransform) { target = newTransform; }
	}
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
	public class AeroplaneController : MonoBehaviour { }
	public class AeroplaneUserControl4Axis : MonoBehaviour { }
}
