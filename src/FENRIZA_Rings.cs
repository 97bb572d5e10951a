/*
 * Plays a sound and destroys this ring half a second after the player first enters it.
 */
using UnityEngine;

public class FENRIZA_Rings : MonoBehaviour 
{
	public bool once;

    // Use this for initialization
    void Start () 
	{
		once = true;
	}

	private void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player" && once == true)
		{
			once = false;
			GetComponent<AudioSource>().Play ();
			Destroy (gameObject,0.5f);
		}
	}
}
