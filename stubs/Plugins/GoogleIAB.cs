// Stands in for the Prime31 Google Play billing plug-in: the store is reachable, nothing is owned, every purchase fails unless a test's hook answers it.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;
	public string orderId;
	public string developerPayload;
	public string signature;

	public override string ToString()
	{
		return "productId: " + productId + ", orderId: " + orderId + ", developerPayload: " + developerPayload;
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string price;
}

/// <summary>Events are raised at once, inside the call that causes them.</summary>
public static class GoogleIAB
{
	/// <summary>
	/// Set by a test only: returns the purchase for (product id, developer payload), or null to let it fail.
	/// Unset, every purchase fails.
	/// </summary>
	public static Func<string, string, GooglePurchase> PurchaseHook;

	public static void init(string publicKey)
	{
		GoogleIABManager.OnBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.OnQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		GooglePurchase purchase = PurchaseHook != null ? PurchaseHook(sku, developerPayload) : null;
		if (purchase == null)
		{
			// 1 is the store's "user cancelled" response.
			GoogleIABManager.OnPurchaseFailed("Purchase cancelled", 1);
			return;
		}
		GoogleIABManager.OnPurchaseSucceeded(purchase);
	}

	public static void consumeProduct(string sku)
	{
		consumeProducts(new string[] { sku });
	}

	public static void consumeProducts(string[] skus)
	{
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = skus.Length > 0 ? skus[0] : string.Empty;
		GoogleIABManager.OnConsumePurchaseSucceeded(purchase);
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	internal static void OnBillingSupported()
	{
		if (billingSupportedEvent != null)
		{
			billingSupportedEvent();
		}
	}

	internal static void OnQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
		{
			queryInventorySucceededEvent(purchases, skus);
		}
	}

	internal static void OnPurchaseFailed(string error, int response)
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(error, response);
		}
	}

	/// <summary>As the store does: the receipt for verification first, then the purchase.</summary>
	internal static void OnPurchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseCompleteAwaitingVerificationEvent != null)
		{
			purchaseCompleteAwaitingVerificationEvent(purchase.developerPayload, purchase.signature);
		}
		if (purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(purchase);
		}
	}

	internal static void OnConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null)
		{
			consumePurchaseSucceededEvent(purchase);
		}
	}
}
