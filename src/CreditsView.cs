using UnityEngine;

/// <summary>
/// The credits, opened from the settings.
/// </summary>
public class CreditsView : BaseView {

	// ------ //
	// BUTTONS 
	// ------ //

	public void OnBackButtonPress () {
		UIManager.CloseCurrentView ();
	}
}
