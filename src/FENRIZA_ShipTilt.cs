using UnityEngine;

/// <summary>
/// Simple script that will roll the transform's orientation left/right based on the
/// steering of the ship controller.
/// </summary>

[AddComponentMenu("Exploration/Ship Tilt")]
public class FENRIZA_ShipTilt : MonoBehaviour
{
	public FENRIZA_ShipController control;
	Transform mTrans;

	/// <summary>
	/// The amount you wish the object to rotate.
	/// </summary>

	public float degrees = 12f;

	void Start () { mTrans = transform; }

	void Update ()
	{
		// Overwrites the whole localRotation, so it conflicts with ShipBobble on the same
		// transform. Steering 0.5 rolls 6°.
		if (control != null)
			mTrans.localRotation = Quaternion.Euler(0f, 0f, control.steering * degrees);
	}
}
