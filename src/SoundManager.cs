/*
 * Plays one-shot sound effects through the required AudioSource, passing each clip array through
 * PickRandom, and persists a mute flag through Persistence.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoSingleton<SoundManager>, IPersistable
{
	public AudioClip startSound;
	
	public AudioClip charTurnLeft;
	public AudioClip charTurnRight;
	
	public AudioClip[] prefallSounds;
	public AudioClip[] fallSounds;
	public AudioClip[] jumpSounds;
	public AudioClip[] splashSounds;
	public AudioClip[] crushSounds;
	
	private const string KEY_MUTED = "Sound.Muted";

	bool _muted = false;

	/// <summary>
	/// Setting Muted also pauses AudioListener, which silences all audio heard by the listener and
	/// not only this source.
	/// </summary>
	public bool Muted
	{
		get			{ return _muted; }
		set
		{
			_muted = value;

			AudioListener.pause = _muted;
		}
	}
	
	AudioSource _source;
	public AudioSource Source
	{
		get { return _source; }
	}
	
	void Awake()
	{
		_source = GetComponent<AudioSource>();
	}

    void Start()
    {
        Persistence.Register(this, Persistence.Priority.Normal);
    }

	public void PlayStartSound()
	{
		Play(startSound);
	}
	
	public void PlayCharTurnLeft()
	{
		Play(charTurnLeft);
	}
	
	public void PlayCharTurnRight()
	{
		Play(charTurnRight);
	}
	
	public void PlayCharPreFall()
	{
		Play(prefallSounds.PickRandom());
	}
	
	public void PlayCharFall()
	{
		Play(fallSounds.PickRandom());
	}
	
	public void PlayCharJump()
	{
		Play(jumpSounds.PickRandom());
	}
	
	public void PlayCharCrush()
	{
		Play(crushSounds.PickRandom());
	}
	
	public void PlayCharDrown()
	{
		Play(splashSounds.PickRandom());
	}

    public void Save()
    {
        Prefs.SetBool(KEY_MUTED, Muted);
    }

    public void Load()
    {
        // Assigning through the property applies the loaded value to AudioListener.pause as well.
        Muted = Prefs.GetBool(KEY_MUTED, false);
    }

	public void Play(AudioClip clip)
	{
		// Null clips, such as an empty inspector slot, are skipped rather than passed to
		// PlayOneShot.
		if (Muted == false && clip != null)
		{
			_source.PlayOneShot(clip);
		}
	}
}
