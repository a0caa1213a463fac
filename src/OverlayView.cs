/*
 * Forwards speech bubble show and hide requests to the assigned SpeechBubble.
 */
using UnityEngine;

public class OverlayView : BaseView {

	public SpeechBubble speechBubble;

	public void ShowSpeechBubble (GameObject target, string message) {
		speechBubble.ShowText (target, message);
	}

	public void HideSpeechBubble () {
		speechBubble.Hide (true);
	}

}
