/*
 * Rocks the object about its x and z axes with two sine waves. Their pace and size grow with the
 * ship controller's speed.
 */
using UnityEngine;

/// <summary>
/// Script used to add some bobble to make the ship appear floaty.
/// </summary>

[AddComponentMenu("Exploration/Ship Bobble")]
public class FENRIZA_ShipBobble : MonoBehaviour
{
	public FENRIZA_ShipController control;
	Transform mTrans;
	Vector3 mOffset;
	Vector2 mTime;

	void Start ()
	{
		mTrans = transform;
		// Random phase offsets keep several bobbing objects out of step with each other.
		mOffset.x = Random.Range(0f, 10f);
		mOffset.y = Random.Range(0f, 10f);
	}

	void Update ()
	{
		float speed = 1f + (control != null ? control.speed : 0f);
		float deltaTime = Time.deltaTime * speed;
		mTime.x += deltaTime * 0.7326f;
		mTime.y += deltaTime * 1.2265f;

		Vector3 angles = new Vector3
		(
			Mathf.Sin(mOffset.x + mTime.x) * 0.75f * speed,
			0f,
			Mathf.Sin(mOffset.y + mTime.y) * 1.5f * speed
		);
		mTrans.localRotation = Quaternion.Euler(angles);
	}
}
