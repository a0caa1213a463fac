/*
 * Settings screen. Show sets the switches from the sound, reminder and tutorial state. Each press
 * flips its switch and writes the new state back to the owning manager.
 */
using UnityEngine;

public class SettingsView : BaseView {

	public UISwitch muteSwitch;
	public UISwitch remindersSwitch;
	public UISwitch tutorialSwitch;

	// ------ //
	// BaseView 
	// ------ //

	public override void Show () {
		base.Show ();

		// The switch represents sound on, so it is the inverse of Muted.
		muteSwitch.State = !SoundManager.Instance.Muted;
		remindersSwitch.State = NotificationManager.notificationsEnabled;
		tutorialSwitch.State = TutorialManager.Instance.TutorialOn;
	}

	// ------ //
	// BUTTONS 
	// ------ //

	public void OnRestorePurchasesButtonPress () {
		IAPManager.Instance.RestorePurchases ();
	}

	public void OnMuteButtonPress () {
		// Switch returns the new state, which is inverted again to store Muted.
		SoundManager.Instance.Muted = !muteSwitch.Switch();
	}

	public void OnRemindersButtonPress () {
		NotificationManager.notificationsEnabled = remindersSwitch.Switch();
	}

	public void OnTutorialButtonPress () {
		TutorialManager.Instance.TutorialOn = tutorialSwitch.Switch();
	}

	public void OnCreditsButtonPress () {
		UIManager.OpenView (typeof (CreditsView));
	}

	public void OnBackButtonPress () {
		// With the tutorial on, the view closes via CloseCurrentView(false) and the game is
		// prepared again; otherwise it just closes.
		if (tutorialSwitch.State) {
			UIManager.CloseCurrentView (false);
			GameManager.Instance.PrepareGame ();
		} else {
			UIManager.CloseCurrentView ();
		}
	}
}
