using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a character just unlocked (with the new-character effect) or already owned, and takes
/// its new-character screenshot for sharing.
/// </summary>
public class CharacterUnlockView : BaseView {

	public GameObject modelSpot;
	public Text titleText;
	public Text nameText;
	public Text descriptionText;
	public Button playButton;
	public Button shareButton;

	private Unlockable _character;
	private GameObject _model;

	public static void ShowWithCharacter (Unlockable character, bool isNew) {
		CharacterUnlockView view = UIManager.OpenView (typeof (CharacterUnlockView)) as CharacterUnlockView;
		if (view != null) {
			view.SetCharacter (character, isNew);
		}
	}

	// ------ //
	// FUNCTIONS 
	// ------ //

	private void SetCharacter (Unlockable character, bool isNew) {
		_character = character;

		titleText.text = isNew ? "New character!" : "Already yours!";
		nameText.text = character.name;
		descriptionText.text = character.Description;
		playButton.gameObject.SetActive(character.isPlayable);

		if (_model != null) {
			Destroy(_model);
		}
		_model = modelSpot.AddChild(character.modelPrefab);

		if (isNew) {
			FXManager.PlayNewCharacter(modelSpot);
		}

		shareButton.interactable = false;
		ScreenshotCamera.Instance.TakeNewCharacterScreenshot(character.modelPrefab, character.name, OnScreenshot);
	}

	private void OnScreenshot (Texture2D screenshot) {
		shareButton.interactable = true;
	}

	// ------ //
	// BUTTONS 
	// ------ //

	/// <summary>
	/// Selects the character and prepares a fresh game with it.
	/// </summary>
	public void OnPlayButtonPress () {
		CollectionManager.Instance.CurrentCharUnlockable = _character;
		UIManager.CloseAllViews ();
		GameManager.Instance.PrepareGame ();
	}

	public void OnShareButtonPress () {
		string message = "Just unlocked " + _character.name + "! Come and run with me!";
		ShareManager.Instance.ShareImage (ScreenshotCamera.Instance.screenshot, message);
	}

	public void OnCloseButtonPress () {
		UIManager.CloseCurrentView ();
	}
}
