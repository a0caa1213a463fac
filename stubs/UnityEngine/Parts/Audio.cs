// Plain stand-in for Unity's audio: nothing is heard; an AudioSource records what it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Read-only in Unity, where the sound data gives it; set by whoever builds the clip here.
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float time;
		// The stand-in's record: every clip that Play or PlayOneShot started, in order.
		public List<AudioClip> played = new List<AudioClip>();
		bool _playing;

		public void Play()
		{
			if (clip != null)
			{
				played.Add(clip);
				_playing = true;
				time = 0f;
			}
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
		{
			if (clip != null)
			{
				played.Add(clip);
			}
		}

		public void Stop()
		{
			_playing = false;
			time = 0f;
		}

		void OnEnable()
		{
			if (playOnAwake)
			{
				Play();
			}
		}

		void OnDisable()
		{
			Stop();
		}

		void Update()
		{
			if (!_playing || AudioListener.pause)
			{
				return;
			}
			time += Time.deltaTime * pitch;
			if (clip != null && time < clip.length)
			{
				return;
			}
			if (loop && clip != null && clip.length > 0f)
			{
				time %= clip.length;
			}
			else
			{
				Stop();
			}
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
	}
}
