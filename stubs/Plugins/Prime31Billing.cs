// Stands in for the Prime31 in-app billing plug-in (Google Play flavour: GoogleIABManager events, GoogleIAB,
// GoogleSkuInfo, GooglePurchase) and its cross-platform IAP layer (IAP, IAPProduct).
// Billing is supported; the inventory lists each requested product without a price (the store's price list can't
// be had) and the purchases still owned. Purchases answer unpaid (purchaseFailedEvent, code 3) unless a test sets
// BillingStandIn.PurchasesSucceed. A purchase's result (its event, then its completion) arrives on the next frame,
// as a store's answer comes after its purchase dialog; the other events fire inside the call that causes them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	// Not part of the plug-in: the stand-in's store state and its test switch.
	public static class BillingStandIn
	{
		// Only tests set this: purchases then succeed and non-consumables stay owned.
		public static bool PurchasesSucceed;
		internal static readonly List<GooglePurchase> Owned = new List<GooglePurchase>();
		static int _orders;

		// Clears the owned purchases and switches purchases off again.
		public static void Reset()
		{
			PurchasesSucceed = false;
			Owned.Clear();
		}

		internal static GooglePurchase NewPurchase(string sku, string payload)
		{
			int n = ++_orders;
			return new GooglePurchase
			{
				productId = sku, developerPayload = payload, orderId = "standin." + n,
				originalJson = "{\"productId\":\"" + sku + "\",\"developerPayload\":\"" + payload + "\"}", signature = ""
			};
		}
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public string title;
		public string price;
		public string priceCurrencyCode;
		public long priceAmountMicros;

		public override string ToString()
		{
			return string.Format("<GoogleSkuInfo> productId: {0}, title: {1}, price: {2}", productId, title, price ?? "(none)");
		}
	}

	public class GooglePurchase
	{
		public string productId;
		public string orderId;
		public string developerPayload;
		public string originalJson;
		public string signature;

		public override string ToString()
		{
			return string.Format("<GooglePurchase> productId: {0}, orderId: {1}, developerPayload: {2}", productId, orderId, developerPayload);
		}
	}

	public class IAPProduct
	{
		public string productId;
		public string title;
		public string price;

		public override string ToString()
		{
			return string.Format("<IAPProduct> productId: {0}, title: {1}, price: {2}", productId, title, price ?? "(none)");
		}
	}

	public static class GoogleIABManager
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

		internal static void Init()
		{
			billingSupportedEvent?.Invoke();
		}

		internal static List<GoogleSkuInfo> Query(string[] skus)
		{
			var infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
				infos.Add(new GoogleSkuInfo { productId = sku, title = sku });
			var owned = BillingStandIn.Owned.FindAll(p => Array.IndexOf(skus, p.productId) >= 0);
			queryInventorySucceededEvent?.Invoke(owned, infos);
			return infos;
		}

		// The result arrives on the next frame: the event, then the completion (true, or false with the error).
		internal static void Purchase(string sku, string payload, Action<bool, string> completionHandler)
		{
			Engine.nextFrame.Add(() =>
			{
				if (!BillingStandIn.PurchasesSucceed)
				{
					const string error = "purchase not made: billing unavailable (the stand-in store is unpaid)";
					Debug.Log("[Billing] " + sku + ": " + error);
					purchaseFailedEvent?.Invoke(error, 3);
					completionHandler?.Invoke(false, error);
					return;
				}
				GooglePurchase purchase = BillingStandIn.Owned.Find(p => p.productId == sku);
				if (purchase == null)
					BillingStandIn.Owned.Add(purchase = BillingStandIn.NewPurchase(sku, payload));
				Debug.Log("[Billing] purchased " + sku);
				purchaseSucceededEvent?.Invoke(purchase);
				completionHandler?.Invoke(true, null);
			});
		}

		internal static void Consume(string sku)
		{
			GooglePurchase purchase = BillingStandIn.Owned.Find(p => p.productId == sku);
			if (purchase == null)
			{
				consumePurchaseFailedEvent?.Invoke("item not owned: " + sku);
				return;
			}
			BillingStandIn.Owned.Remove(purchase);
			consumePurchaseSucceededEvent?.Invoke(purchase);
		}
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey)
		{
			GoogleIABManager.Init();
		}

		public static void queryInventory(string[] skus)
		{
			GoogleIABManager.Query(skus);
		}

		public static void consumeProduct(string sku)
		{
			GoogleIABManager.Consume(sku);
		}
	}

	public static class IAP
	{
		public static void init(string androidPublicKey)
		{
			GoogleIAB.init(androidPublicKey);
		}

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			List<GoogleSkuInfo> skus = GoogleIABManager.Query(androidSkus);
			completionHandler?.Invoke(skus.ConvertAll(s => new IAPProduct { productId = s.productId, title = s.title, price = s.price }));
		}

		public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			GoogleIABManager.Purchase(productId, "consume", completionHandler);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			GoogleIABManager.Purchase(productId, "", completionHandler);
		}
	}
}
