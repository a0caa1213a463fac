/*
 * Plays either a chosen clip once or the AudioSource's own clip.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlaySoundEvent : MonoBehaviour
{
	public AudioClip[] clips;

	AudioSource _sound;

	void Awake()
	{
		_sound = GetComponent<AudioSource>();
	}

	public void OnPlaySoundEvent(int index = -1)
	{
		// Index -1 (the default) or any out-of-range index falls back to the source's clip, or
		// plays nothing if it has none.
		if (index >= 0 && index < clips.Length)
		{
			_sound.PlayOneShot(clips[index]);
		}
		else if (_sound.clip != null)
		{
			_sound.Play();
		}
	}
}
