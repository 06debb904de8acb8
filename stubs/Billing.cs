// Stand-in for the store's billing service, which can't be reached here: every purchase answers
// unpaid. Only a test's own call may set another answer.
using UnityEngine;

public static class BillingStandIn {

	internal static GooglePurchaseState Answer = GooglePurchaseState.CANCELED;

	public static GooglePurchaseState Purchase(string productId)
	{
		Debug.Log ("Billing: " + productId + " " + Answer);
		return Answer;
	}
}
