/*
 * Sets the camera to a per-level start pose, then eases it toward that level's target point while
 * turning it to face that level's look-at transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class FENRIZA_CameraAnim : MonoBehaviour 
{
	public List<Transform> camPos;
	public List<Transform> targets;
	public List<Transform> lookAt;
	public float speed = 4;
 	// Use this for initialization
	void Start ()
	{
        // Each list is indexed by CurrentLevel - 1, so level 1 uses element 0.
        transform.position = camPos[GameManager.Instance.CurrentLevel - 1].position;
        transform.eulerAngles = camPos[GameManager.Instance.CurrentLevel - 1].eulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
	{		
      // The lerp covers only a fraction of the gap each frame and never quite arrives, so the 0.2
      // threshold is what stops the motion.
      if (Vector3.Distance(transform.position, targets[GameManager.Instance.CurrentLevel - 1].position) > 0.2f)
      {
            transform.position = Vector3.Lerp(transform.position, targets[GameManager.Instance.CurrentLevel - 1].position, Time.deltaTime * speed);
            transform.LookAt(lookAt[GameManager.Instance.CurrentLevel - 1]);
      }
	}
}
