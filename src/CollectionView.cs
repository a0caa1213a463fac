using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Browses the whole collection. The select button picks an unlocked character for the next
/// game, or leads a locked one to its way of unlocking. Rare items show the rare mark.
/// </summary>
public class CollectionView : BaseView {

	public GameObject modelSpot;
	public Text nameText;
	public Text descriptionText;
	public Text selectButtonText;
	public Button selectButton;
	public GameObject rareMark;

	private int _index;
	private GameObject _model;

	// ------ //
	// BaseView 
	// ------ //

	public override void Show () {
		_index = Mathf.Max(0, Items.IndexOf(CollectionManager.Instance.CurrentCharUnlockable));
		UpdateUI();

		base.Show ();
	}

	public override void OnFocus () {
		// A purchase or a code may have unlocked the shown item meanwhile.
		UpdateUI();

		base.OnFocus ();
	}

	// ------ //
	// FUNCTIONS 
	// ------ //

	private List<Unlockable> Items {
		get { return CollectionManager.Instance.GetAllUnlockables(); }
	}

	private Unlockable Current {
		get { return Items[_index]; }
	}

	private void UpdateUI () {
		Unlockable item = Current;
		CollectionManager collectionManager = CollectionManager.Instance;

		nameText.text = item.name;
		descriptionText.text = item.Description;
		rareMark.SetActive(collectionManager.IsRare(item));

		if (_model != null) {
			Destroy(_model);
		}
		_model = item.modelPrefab != null ? modelSpot.AddChild(item.modelPrefab) : null;

		selectButton.interactable = true;

		if (item.Unlocked) {
			if (!item.isPlayable) {
				selectButtonText.text = "Owned";
				selectButton.interactable = false;
			} else if (item == collectionManager.CurrentCharUnlockable) {
				selectButtonText.text = "Selected";
			} else {
				selectButtonText.text = "Select";
			}
		} else if (collectionManager.IsGemMultiplier(item)) {
			selectButtonText.text = "Get";
		} else if (item.unlockRequirement == UnlockRequirement.FacebookLike) {
			selectButtonText.text = "Like us";
		} else if (item.IAPurchasable) {
			selectButtonText.text = item.PriceString;
		} else {
			selectButtonText.text = "Locked";
			selectButton.interactable = false;
		}
	}

	// ------ //
	// BUTTONS 
	// ------ //

	public void OnPreviousButtonPress () {
		_index = (_index + Items.Count - 1) % Items.Count;
		UpdateUI();
	}

	public void OnNextButtonPress () {
		_index = (_index + 1) % Items.Count;
		UpdateUI();
	}

	public void OnSelectButtonPress () {
		Unlockable item = Current;

		if (item.Unlocked) {
			if (item.isPlayable) {
				CollectionManager.Instance.CurrentCharUnlockable = item;
				UIManager.CloseAllViews ();
				GameManager.Instance.PrepareGame ();
			}
		} else if (CollectionManager.Instance.IsGemMultiplier(item)) {
			UIManager.OpenView (typeof (BuyGemMultiplierView));
		} else if (item.unlockRequirement == UnlockRequirement.FacebookLike) {
			UIManager.OpenView (typeof (LikeUsOnFacebookView));
		} else if (item.IAPurchasable) {
			if (IAPManager.Instance.CanMakePurchases()) {
				IAPManager.Instance.Purchase(item.IAPid);
			} else {
				AlertView.ShowMessage ("Purchases\nare not available\nat this time.");
			}
		}
	}
}
