/*
 * Wraps the Prime31 Google in-app billing plugin. Start gathers the IAP ids of purchasable
 * unlockables and gem store products into one key list, then initialises billing. Once billing is
 * supported, product data is requested. The inventory query caches store item details for prices,
 * then consumes owned items marked "consume" and reports every other owned item as restored. A
 * successful purchase raises OnPurchaseComplete with false and a restore raises it with true;
 * CollectionManager and GemStoreManager act on these.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;
using System.Linq;
using Prime31;

public class IAPManager : MonoSingleton<IAPManager> 
{
    /// <summary>
    /// Set only in Start; Purchase and PriceString check keys against it.
    /// </summary>
    string[] _iapProductKeys;
    /// <summary>
    /// Set only when the inventory query succeeds; until then PriceString returns null and lookups
    /// find nothing.
    /// </summary>
    List<GoogleSkuInfo> _AndroidProducts;
    /// <summary>
    /// Stays false until the billing supported event arrives.
    /// </summary>
    bool canMakePurchases;

    public static event Action<string, bool> OnPurchaseComplete;
    public static event Action<string> OnPurchaseFailed;
    public static event Action<string> OnPurchaseCancelled;

    const string _androidPublicKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    void Start()
    {
        // Unlockables come first, then gem packs; duplicate ids are not removed.
        List<Unlockable> listOfUnlockables = CollectionManager.Instance.GetListOfPurchasables();
        GemStoreProduct[] gemStoreProducts = GemStoreManager.Instance.products;

        // combine non consumable iap's and gem IAP products in one key list for iapManager
        List<string> combination = new List<string>();

        foreach (Unlockable unlockable in listOfUnlockables)
        {
            combination.Add(unlockable.IAPid);
        }

        foreach (GemStoreProduct storeProduct in gemStoreProducts)
        {
            combination.Add(storeProduct.IAPid);
        }

        _iapProductKeys = combination.ToArray();

        Initialize();
    }

    void OnEnable()
    {
        // Listen to all events for illustration purposes
        GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
        // Each handler added here is removed in OnDisable, so a disabled manager reacts to no
        // billing events.
        GoogleIABManager.billingSupportedEvent += BillingSupported;
        GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceeded;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerification;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailed;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSuccessful;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailed;
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceeded;
    }


    void OnDisable()
    {
        GoogleIABManager.billingNotSupportedEvent -= BillingNotSupported;
        GoogleIABManager.billingSupportedEvent -= BillingSupported;
        GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceeded;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerification;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailed;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSuccessful;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailed;
        GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceeded;
    }


    void Initialize()
    {
        // Grab product information
        IAP.init(_androidPublicKey);
    }

    public bool CanMakePurchases()
    {
        return canMakePurchases;
    }
    public void RestorePurchases()
    {
        // Only queries the inventory; restored items are reported from QueryInventorySucceeded.
        GoogleIAB.queryInventory(_iapProductKeys);
    }

    public void Purchase(string iapKey, bool consumable = false)
    {
        // An unknown key is logged and the call returns before the spinner is shown.
        if (!_iapProductKeys.Contains(iapKey))
        {
            D.log("IAP Product ID list does not contain item: " + iapKey);
            return;
        }

        // The spinner is dismissed by PurchaseSuccessful or by PurchaseFailed.
        AlertView.ShowSpinner(".....");

        if(consumable)
        {
            // The PurchaseComplete callback only logs; listeners are notified from the purchase
            // succeeded event instead.
            IAP.purchaseConsumableProduct(iapKey, PurchaseComplete);
        }
        else
        {
            IAP.purchaseNonconsumableProduct(iapKey, PurchaseComplete);
        }
    }

    /// <summary>
    /// Returns null for an unknown key, before the inventory has loaded, or when the cached list
    /// lacks the id.
    /// </summary>
    public string PriceString(string iapKey)
    {
        if (!_iapProductKeys.Contains(iapKey))
        {
            D.log("IAP Product ID list does not contain item: " + iapKey);
            return null;
        }

        if(_AndroidProducts == null)
        {
            return null;
        }

        GoogleSkuInfo product = _AndroidProducts.Find(p => p.productId == iapKey);

        if (product == null)
        {
            D.log("Android Product List does not contain product with id: " + iapKey);
            return null;
        }

        return product.price;
    }

    static void ProductRequestComplete(List<IAPProduct> products)
    {
        if (products != null)
        {
            D.log(string.Format("Received {0} product(s) information", products.Count));
            foreach (var product in products)
            {
                D.log(product.ToString());
            }
        }
        else
        {
            D.log("No products were returned from request");
        }
    }

    static void PurchaseComplete(bool successful, string error)
    {
        if (successful)
        {
            D.log("Purchase Successful");
        }
        else
        {
            D.log("Purchase Failed: " + error);
        }
    }

    /// <summary>
    /// Passes true, so listeners treat the item as restored: no unlock view and no bonus gems.
    /// </summary>
    static void PurchaseRestored(string productID)
    {
        D.log("Purchase Restored: " + productID);

        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(productID, true);
        }
    }

    void BillingNotSupported(string error)
    {
        print("[IAP]: Billing Not Supported: "+error);
        canMakePurchases = false;
    }
    void BillingSupported()
    {
        print("[IAP]: Billing Supported");
        canMakePurchases = true;

        // after we're initialized we can get information on our products
        IAP.requestProductData(_iapProductKeys, _iapProductKeys, ProductRequestComplete);
    }
    void ConsumePurchaseFailed(string error)
    {
        print("[IAP]: Consume Purchase Failed: " + error);
    }
    void ConsumePurchaseSucceeded(GooglePurchase purchase)
    {
        print("[IAP]: Consume Purchase Succeeded: "+purchase.ToString());
    }
    void PurchaseCompleteAwaitingVerification(string arg1, string arg2)
    {
        print("[IAP]: Purchase Complete Awaiting Verification: "+arg1+" "+arg2);
    }
    void PurchaseFailed(string error, int errorID)
    {
        print("[IAP]: Purchase Failed: "+ error+" "+errorID);

        // Any error id other than -1005 shows the retry message; -1005 only dismisses the alert.
        // OnPurchaseFailed is raised in both cases.
        if(errorID != -1005)
        {
            AlertView.ShowMessage("Purchase could not be made at this time. Try again later!", null, null, true);
        }
        else
        {
            AlertView.Dismiss();
        }

        if (OnPurchaseFailed != null)
        {
            OnPurchaseFailed(error);
        }
    }
    void PurchaseSuccessful(GooglePurchase purchase)
    {
        print("[IAP]: Purchase Succeeded: "+purchase.ToString());

        AlertView.Dismiss();

        GoogleSkuInfo product = _AndroidProducts.Find(p => p.productId == purchase.productId);

        if(product != null)
        {
            float cents = product.priceAmountMicros/1000f;
            
            // The values returned by these Stats.Add calls are reported as totalPurchases and
            // totalSpent; the spent stat is increased by the raw priceAmountMicros.
            int purchaseCompleteTally = Stats.Add(Stats.PURCHASE_COMPLETE, 1);
            
            float totalSpent = Stats.Add(Stats.REAL_CURRENCY_SPENT, product.priceAmountMicros);

	        Analytics.Transaction(purchase.productId, (decimal)cents, product.priceCurrencyCode, purchase.originalJson, purchase.signature);

            Analytics.CustomEvent(
                "PurchaseComplete",
                new Dictionary<string, object>
                {
                	{ "amount", product.price },
                    { "totalSpent", totalSpent },
                    { "totalPurchases", purchaseCompleteTally }
                }
            );
            
            // consume it
            if(purchase.developerPayload == "consume")
            {
                GoogleIAB.consumeProduct(product.productId);
            }
        }

        // Raised even when the item is not in the cached list, so listeners still see the
        // purchase.
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(purchase.productId, false);
        }
    }

    void QueryInventoryFailed(string error)
    {
        print("[IAP]: Query Inventory Failed: " + error);
    }

    void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        print(string.Format("[IAP]: Query Inventory Succeeded with {0} products and {1} purchases", skus.Count, purchases.Count));
        // Replaces any earlier cache with the latest list.
        _AndroidProducts = skus;


        foreach (GoogleSkuInfo sku in skus)
        {
            print(sku.ToString());
        }

        print("[IAP]: Purchases");

        foreach (GooglePurchase purchase in purchases)
        {
            print(purchase.ToString());
            // Owned items with the "consume" payload are consumed and never reported; every other
            // owned item is reported as restored.
            if(purchase.developerPayload == "consume")
            {
                GoogleIAB.consumeProduct(purchase.productId);
            }
            else
            {
                PurchaseRestored(purchase.productId);
            }
        }
    }
}
