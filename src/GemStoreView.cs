/*
 * Shows three gem packs and the gem balance. Each Show fills the quantity and price labels from
 * the store manager's products array, and the gem change event keeps the balance current. Each buy
 * button passes its fixed product to PurchasePack, which starts an IAP purchase or shows an alert
 * when purchases are unavailable.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemStoreView : BaseView {

	public Text pack1Quantity;
	public Text pack2Quantity;
	public Text pack3Quantity;

	public Text pack1Price;
	public Text pack2Price;
	public Text pack3Price;

	public Text balanceText;

	void Start () {
		GemManager.OnGemsChange += HandleOnGemsChange;
	}

	void OnDestroy () {
		GemManager.OnGemsChange -= HandleOnGemsChange;
	}

	// ------ //
	// BaseView 
	// ------ //

	public override void Show () {
		// Indexes 0 to 2 are read directly, so products needs at least three entries.
		GemStoreProduct[] products = GemStoreManager.Instance.products;
		pack1Quantity.text = products[0].quantity.ToString();
		pack2Quantity.text = products[1].quantity.ToString();
		pack3Quantity.text = products[2].quantity.ToString();

		pack1Price.text = products[0].PriceString;
		pack2Price.text = products[1].PriceString;
		pack3Price.text = products[2].PriceString;

		balanceText.text = GemManager.Instance.Gems.ToString();


		base.Show ();
	}

	// ------ //
	// EVENTS
	// ------ //

	void HandleOnGemsChange (int amount)
	{
		// The balance label shows the amount carried by the gem change event.
		balanceText.text = amount.ToString();
	}

	// ------ //
	// BUTTONS 
	// ------ //

	public void OnBuyPack1ButtonPress () {
		PurchasePack (GemStoreManager.Instance.products[0]);
	}

	public void OnBuyPack2ButtonPress () {
		PurchasePack (GemStoreManager.Instance.products[1]);
	}

	public void OnBuyPack3ButtonPress () {
		PurchasePack (GemStoreManager.Instance.products[2]);
	}

	private void PurchasePack (GemStoreProduct product) {
		if (IAPManager.Instance.CanMakePurchases()) {
			IAPManager.Instance.Purchase(product.IAPid, true);
		} else {
			D.log ("Can't make purchases");
			AlertView.ShowMessage ("Purchases are not available at this time.");
		}
	}

}
