using UnityEngine;

/// <summary>
/// Buys a coin pack through the billing service and adds its coins once it is paid for.
/// </summary>
public class PurchaseManager {

	public static void Purchase(string productId)
	{
		// Only a paid purchase adds coins; a cancelled or refunded one adds nothing.
		if (BillingStandIn.Purchase(productId) != GooglePurchaseState.PURCHASED)
			return;

		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + Coins(productId));
	}

	static int Coins(string productId)
	{
		switch (productId) {
		case "20k_coins_schoolbus": return 20000;
		case "50k_coins_schoolbus": return 50000;
		case "110k_coins_schoolbus": return 110000;
		case "200k_coins_schoolbus": return 200000;
		default: return 0;
		}
	}
}
