// Stand-in for the Google Play billing plug-in: GoogleIAB (calls), GoogleIABManager (the events the
// store answers with), GooglePurchase and GoogleSkuInfo. It takes no payment: billing is supported,
// inventories hold no purchases, every purchase fails as unpaid and there is nothing to consume.
// Answers come from the next frame, as the plug-in's do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased }

	public string productId;
	public GooglePurchaseState purchaseState;
}

// One per sku asked for; the game only counts them.
public class GoogleSkuInfo
{
}

public class GoogleIAB
{
	static bool sLogging;

	public static void init(string publicKey)
	{
		Log("init");
		GoogleIABManager.BillingSupported();
	}

	public static void enableLogging(bool shouldEnable)
	{
		sLogging = shouldEnable;
	}

	// Nothing is ever bought here, so there is no signature to verify.
	public static void setAutoVerifySignatures(bool shouldVerify)
	{
		Log("auto verify signatures: " + shouldVerify);
	}

	// One sku info per id asked for; no purchase is ever owned.
	public static void queryInventory(string[] skus)
	{
		Log("queryInventory: " + string.Join(", ", skus));
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo());
		GoogleIABManager.InventorySucceeded(new List<GooglePurchase>(), infos);
	}

	public static void purchaseProduct(string sku)
	{
		Log("purchaseProduct: " + sku);
		GoogleIABManager.PurchaseFailed("unpaid: the billing stand-in takes no payment");
	}

	public static void consumeProduct(string sku)
	{
		Log("consumeProduct: " + sku);
		GoogleIABManager.ConsumeFailed("nothing to consume: " + sku + " is not owned");
	}

	static void Log(string message)
	{
		if (sLogging) Debug.Log("[Billing] " + message);
	}
}

// The plug-in's receiver object: store answers queue here and are raised on its next Update, to
// the handlers there are by then.
public class GoogleIABManager : MonoBehaviour
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	static readonly Queue<Action> sPending = new Queue<Action>();
	static GoogleIABManager sInstance;

	internal static void BillingSupported() { Post(() => { if (billingSupportedEvent != null) billingSupportedEvent(); }); }
	internal static void InventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { Post(() => { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus); }); }
	internal static void PurchaseFailed(string error) { Post(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }); }
	internal static void ConsumeFailed(string error) { Post(() => { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }); }

	static void Post(Action answer)
	{
		if (sInstance == null)
		{
			// Answers for a receiver that is gone never arrive.
			sPending.Clear();
			GameObject go = new GameObject("GoogleIABManager");
			DontDestroyOnLoad(go);
			sInstance = go.AddComponent<GoogleIABManager>();
		}
		sPending.Enqueue(answer);
	}

	// Answers given while answering wait for the next frame.
	void Update()
	{
		for (int n = sPending.Count; n > 0; n--)
			sPending.Dequeue()();
	}
}
