/*
 * Title screen shown before a run. Show plays the logo swoop-in, fades the image in until the game
 * reports ready (the ready event then fades it out) and reactivates the hideOnPlay objects. An
 * animated Hide plays the swoop-out and delays the real base hide by the clip length through
 * Invoke. CloseView hides at once and cancels that pending call.
 */
using UnityEngine;

public class PreGameView : BaseView {
	public CanvasFade fadeImage;
	public Animation logoAnimation;
	public GameObject[] hideOnPlay;
	public AudioClip logoSwooshInSound;
	public AudioClip logoSwooshOutSound;

	// ------ //
	// MONO 
	// ------ //

	void Awake () {
		GameManager.OnGameReady += HandleOnGameReady;
	}

	void OnDestroy () {
		GameManager.OnGameReady -= HandleOnGameReady;
	}

	void HandleOnGameReady ()
	{
		fadeImage.FadeOut ();
	}

	// ------ //
	// EVENTS 
	// ------ //

	public override void Show () {
		// Cancels a pending delayed close, so reopening during the swoop-out does not hide the new
		// showing.
		CancelInvoke ("CloseView");

		logoAnimation.Play ("SwoopIn");
		if (!GameManager.Instance.GameReady) {	
			fadeImage.FadeIn ();
		} else {
			fadeImage.SetAlpha(0f);
		}

		SoundManager.Instance.Play (logoSwooshInSound);

		foreach (GameObject go in hideOnPlay) {
			go.SetActive(true);
		}

		base.Show ();
	}

	public override void OnFocus () {
		base.OnFocus();
		// Regaining focus replays the whole Show, including the swoop-in animation and sound.
		Show ();
	}

	public override void Hide (bool animated) {
		if (animated) {
			// Input is unregistered right away, so the screen stops taking input during the
			// swoop-out.
			InputManager.Instance.Unregister (this);

			AnimationClip clip = logoAnimation["SwoopOut"].clip;
			logoAnimation.Play (clip.name);

			SoundManager.Instance.Play (logoSwooshOutSound);

			foreach (GameObject go in hideOnPlay) {
				go.SetActive(false);
			}

			Invoke ("CloseView", clip.length);
		} else {
			base.Hide (animated);
		}
	}

	// ------ //
	// FUNCTIONS
	// ------ // 
		
	private void CloseView () {
		CancelInvoke ("CloseView");
		base.Hide (false);
	}

	// ------ //
	// BUTTONS 
	// ------ //

	public void OnSettingsButtonPress () {
		CloseView ();
		UIManager.OpenView (typeof (SettingsView));
	}

	public void OnClawMachineButtonPress () {
		CloseView ();
		UIManager.OpenView (typeof (ClawMachineView));
	}

	public void OnStartGameButtonPress () {
		UIManager.OpenView (typeof (HUDView));
		GameManager.Instance.BeginRun ();
	}

}
