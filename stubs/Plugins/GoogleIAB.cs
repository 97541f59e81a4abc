// Stand-in for Prime31's Google In-App Billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo):
// billing answers unpaid. Only a test's own SetPurchaseForTest call gives the account a purchase and lets that sku be bought.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	/// <summary>
	/// Only productId is kept, while the real GooglePurchase also carries the order id, token,
	/// signature and other fields.
	/// </summary>
	public string productId;
}

public class GoogleSkuInfo
{
}

public class GoogleIAB
{
	#region Host-facing state
	static List<string> paidSkus = new List<string>();
	static List<GooglePurchase> owned = new List<GooglePurchase>();

	public static void Reset()
	{
		paidSkus.Clear();
		owned.Clear();
	}

	// Tests only: the account owns sku and buying it succeeds.
	public static void SetPurchaseForTest(string sku)
	{
		paidSkus.Add(sku);
		owned.Add(new GooglePurchase { productId = sku });
	}
	#endregion

	#region Plug-in calls
	public static void init(string publicKey)
	{
		// The public key is ignored and billing is reported supported at once, with no connection
		// to Google Play.
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(owned), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		if (!paidSkus.Contains(sku))
		{
			GoogleIABManager.RaisePurchaseFailed("purchase not paid", 1);
			return;
		}
		GooglePurchase purchase = new GooglePurchase { productId = sku };
		owned.Add(purchase);
		GoogleIABManager.RaisePurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		// Reports success even for a sku that is not owned.
		owned.RemoveAll(p => p.productId == sku);
		GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase { productId = sku });
	}
	#endregion
}

public class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	public static void Reset()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseCompleteAwaitingVerificationEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}

	internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
	internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
}
