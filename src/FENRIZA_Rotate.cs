using UnityEngine;

public class FENRIZA_Rotate : MonoBehaviour 
{
	public float speed = 1;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Scaling by deltaTime makes speed degrees per second, independent of frame rate.
		transform.Rotate (0, Time.deltaTime*speed, 0);
	}
}
