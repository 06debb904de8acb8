/*
 * Each public method passes its own fixed product id string to PurchaseManager.Purchase and does
 * nothing else.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {

	public void Buy20000Coins()
	{
		PurchaseManager.Purchase("20k_coins_schoolbus");
	}
		
	public void Buy50000Coins()
	{
		PurchaseManager.Purchase("50k_coins_schoolbus");
	}

	public void Buy110000Coins()
	{
		PurchaseManager.Purchase("110k_coins_schoolbus");
	}

	public void Buy200000Coins()
	{
		PurchaseManager.Purchase("200k_coins_schoolbus");
	}
}
