/*
 * Runs in-app purchases through the GoogleIAB plugin, and consumes each purchase afterwards. It is
 * a persistent singleton whose state is static. Init supplies the product IDs and a callback for
 * each consumed product, then starts billing or re-queries inventory. PurchaseProduct first
 * queries that one product: owned copies are consumed, then the purchase is made and consumed in
 * turn. mPurchaseState tells the event handlers which step a result belongs to. The purchase
 * callback gets true when the request ends through a successful consume, and false when a step
 * fails.
 */
using UnityEngine;
using System.Collections.Generic;

public class DRARIRAInapp : MonoBehaviour
{
    /// <summary>
    /// NONE means no purchase request is running. INIT means a request is checking inventory and
    /// consuming owned copies. READY means the purchase itself has been sent and its consume is
    /// awaited.
    /// </summary>
    private enum ePURCHASE_STATE {
        NONE,
        INIT,
        READY
    }
    
    private static ePURCHASE_STATE mPurchaseState = ePURCHASE_STATE.NONE;
    private static System.Action<bool> mPurchaseCallback = null;
    private static System.Action<string> mConsumeCallback = null;

    private static bool mIsReady = false;
    private static bool mRepurchasePossible = false;
    private static string[] mPIDS;

	private static DRARIRAInapp mInst = null;
	/// <summary>
	/// AddComponent runs Awake at once, and Awake assigns mInst, so the getter returns the new
	/// component.
	/// </summary>
	public static DRARIRAInapp Instance {
		get {
			if (mInst == null) {
				GameObject go = new GameObject("DRARIRAInapp");
				go.AddComponent<DRARIRAInapp>();
			}

			return mInst;
		}
	}

	private static string mPID = string.Empty;

    void Awake()
    {
		mInst = this;
		mPurchaseState = ePURCHASE_STATE.NONE;
        mIsReady = false;
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// If billing is already up, this only re-queries inventory. Otherwise it starts
    /// initialization, which queries inventory once billingSupportedEvent arrives, or at once in
    /// the editor.
    /// </summary>
    public void Init(string _publicKey, string[] _PIDS, System.Action<string> _consumeCallback)
    {
        mPIDS = _PIDS;
        mConsumeCallback = _consumeCallback;
        mPurchaseState = ePURCHASE_STATE.NONE;

        if(mIsReady)
        {
            QueryInven(_PIDS);
        }
        else
        {
            InitInapp(_publicKey);
        }
    }

    private void InitInapp(string _publicKey)
    {        
        if(Application.isEditor)
            InitInapp();
        else
            GoogleIAB.init(_publicKey);
    }

    private void InitInapp()
    {
        mIsReady = true;

        GoogleIAB.enableLogging(false);
        GoogleIAB.setAutoVerifySignatures(true);

        QueryInven(mPIDS);
    }

    private void QueryInven(string[] _PIDS)
    {    
        GoogleIAB.queryInventory(_PIDS);
    }

    /// <summary>
    /// In the editor this reports success at once without billing. When billing is not ready the
    /// request is dropped and _callback is never called.
    /// </summary>
    public void PurchaseProduct(bool _repurchasePossible, string _pid, System.Action<bool> _callback)
    {
        if (Application.isEditor)
        {
            if(_callback != null)
                _callback(true);
            return;
        }
        
        mRepurchasePossible = _repurchasePossible;

        if (mIsReady)
        {
            mPurchaseState = ePURCHASE_STATE.INIT;
			mPID = _pid;
            mPurchaseCallback = _callback;
            
            string[] _PIDS = { _pid };
            GoogleIAB.queryInventory(_PIDS);
        }
    }

    void OnEnable()
    {
        // Listen to all events
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
    }

    void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }


    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");

        InitInapp();
    }

    void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
    }

    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));

        // Owned purchases are consumed first. The purchase itself starts here only when nothing is
        // owned.
        if (purchases.Count > 0)
        {
            for (int i = 0; i < purchases.Count; ++i)
            {
                if (purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
                {
                    GoogleIAB.consumeProduct(purchases[i].productId);
                }
            }
        }
        else
        {
            if(mPurchaseState == ePURCHASE_STATE.INIT)
            {
                mPurchaseState = ePURCHASE_STATE.READY;
                GoogleIAB.purchaseProduct(mPID);
            }
        }
    }

    void queryInventoryFailedEvent(string error)
    {        
        Debug.Log("queryInventoryFailedEvent: " + error);

        // Only a pending purchase request is failed here; query failures from Init are just
        // logged.
        if(mPurchaseState == ePURCHASE_STATE.INIT)
        {
            mPurchaseState = ePURCHASE_STATE.NONE;
            
            if(mPurchaseCallback != null)
                mPurchaseCallback(false);
            mPurchaseCallback = null;
        }
    }

    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }

    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);

        GoogleIAB.consumeProduct(purchase.productId);
    }

    void purchaseFailedEvent(string error)
    {
        Debug.Log("purchaseFailedEvent: " + error);

        // Any purchase failure resets the state to NONE, whatever the state was before.
        mPurchaseState = ePURCHASE_STATE.NONE;

        if(mPurchaseCallback != null)
            mPurchaseCallback(false);
        mPurchaseCallback = null;
    }

    /// <summary>
    /// Example: PurchaseProduct(false, "p", cb) with nothing owned moves to INIT, then READY with
    /// purchaseProduct. purchaseSucceededEvent consumes "p", and this handler in READY sets NONE
    /// and calls cb(true).
    /// </summary>
    void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);

        // INIT here means a previously owned copy was just consumed. mConsumeCallback gets it,
        // then the purchase starts if repurchase is allowed; otherwise the request ends as a
        // success.
        if(mPurchaseState == ePURCHASE_STATE.INIT)
        {
            if(mConsumeCallback != null)
                mConsumeCallback(purchase.productId);

            if(mRepurchasePossible)
            {
                mPurchaseState = ePURCHASE_STATE.READY;
                GoogleIAB.purchaseProduct(mPID);
            }
            else
            {
                mPurchaseState = ePURCHASE_STATE.NONE;
                if(mPurchaseCallback != null)
                    mPurchaseCallback(true);
                mPurchaseCallback = null;
            }
        }
        else if(mPurchaseState == ePURCHASE_STATE.READY)
        {
            mPurchaseState = ePURCHASE_STATE.NONE;

            if(mPurchaseCallback != null)
                mPurchaseCallback(true);
            mPurchaseCallback = null;
        }
        else
        {
            // Consumes outside a purchase request, such as owned items found by Init's query,
            // reach only mConsumeCallback.
            if(mConsumeCallback != null)
                mConsumeCallback(purchase.productId);
        }
    }

    void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);

        // A failed consume ends the request only in READY; in INIT it is only logged.
        if(mPurchaseState == ePURCHASE_STATE.READY)
        {
            mPurchaseState = ePURCHASE_STATE.NONE;

            if(mPurchaseCallback != null)
                mPurchaseCallback(false);
            mPurchaseCallback = null;
        }
    }
}
