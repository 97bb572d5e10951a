using UnityEngine;

/// <summary>
/// On each objective of a PPTG level: the active vehicle entering it reaches the objective.
/// </summary>
public class PPTG_CheckObjective : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		if (other.gameObject == PPTG_GameManager.instance.activePlayer) {
			PPTG_GameManager.instance.ObjectiveReached ();
		}
	}
}
