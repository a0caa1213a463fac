/*
 * Lets the player enter a code that unlocks one configured character. A matching code closes the
 * view and unlocks the character with the FacebookLiked method. A wrong code shows an alert whose
 * button opens the configured page.
 */
using UnityEngine;
using UnityEngine.UI;

public class LikeUsOnFacebookView : BaseView {

	public string facebookUrl;
	public string redemptionCode = "PARTYLIKE1999";
	public string characterToUnlockID;
	public InputField codeField;
	public Button redeemButton;

	// ------ //
	// BaseView 
	// ------ //


	public override void Show () {
		base.Show ();
		// The button starts disabled; OnCodeFieldStringChange enables it only while the field
		// holds text.
		redeemButton.interactable = false;
	}	

	// ------ //
	// BUTTONS 
	// ------ //

	public void OnCodeFieldStringChange (string code) {
		redeemButton.interactable = !string.IsNullOrEmpty (code);
	}

	public void OnRedeemButtonPress () {

		// Input is uppercased before the exact comparison, so lowercase typing still matches an
		// uppercase redemptionCode.
		string code = codeField.text.ToUpper();

		if (code.Equals(redemptionCode)) {
			UIManager.CloseView (this);
			Unlockable characterToUnlock = CollectionManager.Instance.UnlockableWithId(characterToUnlockID);
			CollectionManager.Instance.UnlockUnlockable(characterToUnlock, UnlockMethod.FacebookLiked);
		} else {
			AlertView.ShowMessage ("Oops! Wrong code! Get the code from our facebook page!", "Let's Party!", LikeButtonPress);
		}
	}

	public void LikeButtonPress () {
		Application.OpenURL (facebookUrl);
	}

}
