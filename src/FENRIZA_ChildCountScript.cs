using UnityEngine;

public class FENRIZA_ChildCountScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		CheckDestination();
	}

	private void CheckDestination()
	{
		// Once no children remain, TaskComplete runs again on every frame, not once.
		if(gameObject.transform.childCount == 0)
			GameManager.Instance.TaskComplete();
	}
}
