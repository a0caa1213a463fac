/*
 * Forwards speech-bubble requests to one OverlayView, activating its GameObject first so that a
 * hidden view can show the bubble.
 */
using UnityEngine;

public class OverlayManager : MonoSingleton<OverlayManager>
{
	public OverlayView overlayView;

	public void ShowSpeechBubble(GameObject target, string message)
	{
		if (overlayView.gameObject.activeSelf == false)
		{
			overlayView.gameObject.SetActive(true);
		}

		overlayView.ShowSpeechBubble(target, message);
	}

	public void HideSpeechBubble()
	{
		overlayView.HideSpeechBubble();
	}
}
