// Stand-in for the Google Play billing plug-in: GoogleIAB (calls), GoogleIABManager (the events the
// store answers with), GooglePurchase and GoogleSkuInfo. It takes no payment: billing is supported,
// inventories hold no purchases, and every purchase fails as unpaid (only a test can set
// testPaidAnswer). Answers come from the next frame, as the plug-in's do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string productId;
	public GooglePurchaseState purchaseState;

	public override string ToString()
	{
		return string.Format("<GooglePurchase> productId: {0}, purchaseState: {1}", productId, purchaseState);
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
}

public class GoogleIAB
{
	// For tests only: true makes purchases paid. Nothing else may set it; the game meets unpaid.
	public static bool testPaidAnswer;

	const string not_set_up = "billing is not set up: init was not called";

	static bool sSetUp;
	static bool sLogging;
	static bool sAutoVerify;
	static readonly List<GooglePurchase> sOwned = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
		Log("init");
		sSetUp = true;
		GoogleIABManager.BillingSupported();
	}

	public static void enableLogging(bool shouldEnable)
	{
		sLogging = shouldEnable;
	}

	// With auto-verify off the game gets the raw purchase to verify itself, not a success.
	public static void setAutoVerifySignatures(bool shouldVerify)
	{
		sAutoVerify = shouldVerify;
		Log("auto verify signatures: " + shouldVerify);
	}

	// Sku details are made from the ids asked for; owned (unconsumed) purchases come back too.
	public static void queryInventory(string[] skus)
	{
		Log("queryInventory: " + string.Join(", ", skus));
		if (!sSetUp)
		{
			GoogleIABManager.InventoryFailed(not_set_up);
			return;
		}
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
			infos.Add(new GoogleSkuInfo { productId = sku, title = sku, price = sku + " (not sold here)" });
		GoogleIABManager.InventorySucceeded(new List<GooglePurchase>(sOwned), infos);
	}

	public static void purchaseProduct(string sku)
	{
		Log("purchaseProduct: " + sku);
		if (!sSetUp || !testPaidAnswer)
		{
			GoogleIABManager.PurchaseFailed(sSetUp ? "unpaid: the billing stand-in takes no payment" : not_set_up);
			return;
		}
		GooglePurchase purchase = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
		sOwned.Add(purchase);
		if (sAutoVerify)
			GoogleIABManager.PurchaseSucceeded(purchase);
		else
			GoogleIABManager.AwaitingVerification(purchase.ToString(), "");
	}

	public static void consumeProduct(string sku)
	{
		Log("consumeProduct: " + sku);
		GooglePurchase owned = sOwned.Find(p => p.productId == sku);
		if (owned == null)
		{
			GoogleIABManager.ConsumeFailed("nothing to consume: " + sku + " is not owned");
			return;
		}
		sOwned.Remove(owned);
		GoogleIABManager.ConsumeSucceeded(owned);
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
	internal static void InventoryFailed(string error) { Post(() => { if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error); }); }
	internal static void AwaitingVerification(string purchaseData, string signature) { Post(() => { if (purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(purchaseData, signature); }); }
	internal static void PurchaseSucceeded(GooglePurchase purchase) { Post(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }); }
	internal static void PurchaseFailed(string error) { Post(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }); }
	internal static void ConsumeSucceeded(GooglePurchase purchase) { Post(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); }); }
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
