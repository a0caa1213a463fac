/*
 * Pause screen. Pressing play hides the button and runs a timed countdown, then the view closes
 * itself and resumes the game.
 */
using UnityEngine;
using System.Collections;

public class PauseView : BaseView {

	public GameObject playButton;
	public UnityEngine.UI.Text countdownLabel;

	// ------ //
	// BaseView 
	// ------ //

	public override void Show () {
		base.Show ();

		playButton.SetActive (true);
		countdownLabel.gameObject.SetActive (false);
	}

	// ------ //
	// BUTTONS 
	// ------ //

	public void OnPlayButtonPress () {
		playButton.SetActive (false);
		StartCoroutine (Countdown());
	}


	// ------ //
	// COUNTDOWN 
	// ------ //

	private IEnumerator Countdown () {

		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.25f));

		int count = 3;
		countdownLabel.text = count.ToString();
		countdownLabel.gameObject.SetActive(true);

		// Counts 3, 2, 1, 0 with one second between steps, so the label shows 0 briefly before the
		// view closes and the game resumes.
		while (count > 0) {
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1f));
			count--;
			countdownLabel.text = count.ToString();
		}


		UIManager.CloseCurrentView ();
		GameManager.Instance.PauseGame (false);
	}
}
