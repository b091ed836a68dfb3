// Stands in for the store billing plugin. No store here: no price is known and every purchase
// answers unpaid (OnPurchaseError, onSuccess not called). Only a test's own call completes the
// last purchase asked for (TestPurchaseSuccess) or restores a sku (TestRestore).
using System;
using UnityEngine;

public class InAppManager
{
	public static event Action<string, string, string> OnPurchaseSkuOrderDate;
	public static event Action<string, string, string> OnRestoreSkuOrderDate;
	public static event Action<string, string> OnPurchaseError;

	public static InAppManager instance = new InAppManager();

	static Action pendingSuccess;

	public string GetPrice(InAppSettings.Purchases purchase)
	{
		Debug.Log("InAppManager.GetPrice " + purchase + ": unknown");
		return null;
	}

	public void Purchase(InAppSettings.Purchases purchase, Action onSuccess)
	{
		Debug.Log("InAppManager.Purchase " + purchase + ": unpaid");
		pendingSuccess = onSuccess;
		OnPurchaseError?.Invoke("unpaid", purchase.ToString());
	}

	// for tests: the store reports the last purchase asked for as paid
	public static void TestPurchaseSuccess()
	{
		Action success = pendingSuccess;
		pendingSuccess = null;
		if (success != null)
			success();
	}

	// for tests: the store restores a bought sku
	public static void TestRestore(string sku)
	{
		OnRestoreSkuOrderDate?.Invoke(sku, "order", "date");
	}
}
