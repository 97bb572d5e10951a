// Stand-in for the in-app billing service: there is no store here, so every purchase and restore
// answers not paid, and RemoveAds stays as it was.
using UnityEngine;

public class GSF_InAppController
{
	public static readonly GSF_InAppController Instance = new GSF_InAppController ();

	public void BuyInAppProduct (int productIndex) { Debug.Log ("Billing: product " + productIndex + " not paid (no store)"); }
	public void RestorePurchases () { Debug.Log ("Billing: nothing restored, not paid (no store)"); }
}
