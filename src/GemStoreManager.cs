/*
 * Credits gems when IAPManager reports a completed purchase whose id matches a gem pack; the
 * restored flag is ignored.
 */
using UnityEngine;

public class GemStoreManager : MonoSingleton<GemStoreManager> {
    public GemStoreProduct[] products;

    void Start()
    {
        IAPManager.OnPurchaseComplete += HandleOnPurchaseComplete;
    }

    void OnDestroy()
    {
        IAPManager.OnPurchaseComplete -= HandleOnPurchaseComplete;
    }

    void HandleOnPurchaseComplete(string productId, bool restored)
    {
        GemStoreProduct product = ProductWithIAPid(productId);

        if(product != null)
        {
            GemManager.Instance.AddGems(product.quantity);
        }
    }

    /// <summary>
    /// Linear search that returns the first pack whose IAP id matches, or null when none does.
    /// </summary>
    public GemStoreProduct ProductWithIAPid(string iapID)
    {
        foreach (GemStoreProduct product in products)
        {
            if(product.IAPid == iapID)
            {
                return product;
            }
        }

        return null;
    }
}
