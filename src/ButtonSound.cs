/*
 * Plays one clip through the sound manager when the element is pressed and another when the click
 * completes. Either clip can be left unassigned, and that sound is then skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour, IPointerDownHandler, IPointerClickHandler 
{
	public AudioClip pressSound;
	public AudioClip releaseSound;

	public void OnPointerDown (PointerEventData eventData)
	{
		if (pressSound != null)
		{
			MonoSingleton<SoundManager>.Instance.Play(pressSound);
		}
	}
	public void OnPointerClick (PointerEventData eventData)
	{
		if (releaseSound != null)
		{
			MonoSingleton<SoundManager>.Instance.Play(releaseSound);
		}
	}
}
