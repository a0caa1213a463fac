/*
 * Displays the gem multiplier offer from CollectionManager and starts its in-app purchase. When
 * IAPManager reports a completed purchase, the view unsubscribes and closes itself. If purchases
 * are unavailable, an alert is shown instead.
 */
#define DEBUG_LEVEL_ERROR 

using UnityEngine;
using UnityEngine.UI;

public class BuyGemMultiplierView : BaseView
{
    public Text nameLabel;
    public Text descriptionLabel;
    public Text priceLabel;

    public override void Show()
    {
        CollectionManager cm = MonoSingleton<CollectionManager>.Instance;
        Unlockable prize = cm.GemMultiplierUnlockable;
        nameLabel.text = prize.name;
        descriptionLabel.text = string.Format("Get Gems <color=teal>{0}x</color> faster!\nBonus <color=magenta>{1}</color> gems!",
                                                cm.gemMultiplierAmount, cm.gemMultiplierPurchaseBonus);
        priceLabel.text = prize.PriceString;
        base.Show();
    }

    void HandleOnPurchaseComplete(string productID, bool restored)
    {
        // Unsubscribes first so a later purchase does not try to close this view again.
        IAPManager.OnPurchaseComplete -= HandleOnPurchaseComplete;
        // Close this view
        UIManager.CloseView(this);
    }

    public void OnPurchaseButtonPress()
    {
        CollectionManager cm = MonoSingleton<CollectionManager>.Instance;
        if (MonoSingleton<IAPManager>.Instance.CanMakePurchases())
        {
            // Removing before adding keeps a single subscription when the button is pressed
            // repeatedly.
            IAPManager.OnPurchaseComplete -= HandleOnPurchaseComplete;
            IAPManager.OnPurchaseComplete += HandleOnPurchaseComplete;
            MonoSingleton<IAPManager>.Instance.Purchase(cm.GemMultiplierUnlockable.IAPid);
        }
        else
        {
            D.log("Can't make purchases");
            AlertView.ShowMessage("Character purchases are not available at this time.");
        }
    }
}
