// Plain stand-in for Unity's legacy Animation (clips with a name, a length and events; no curves are
// evaluated) and for the Animator, which only keeps the triggers it is given.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0 }

	public class AnimationEvent
	{
		public float time;
		public string functionName = "";
		public int intParameter;
		public float floatParameter;
		public string stringParameter = "";
		public Object objectReferenceParameter;
	}

	public class AnimationClip : Object
	{
		// Read-only in Unity, where the curves give it; set by whoever builds the clip here.
		public float length;
		internal List<AnimationEvent> _events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt)
		{
			_events.Add(evt);
		}
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time;
		public float speed = 1f;
		public bool enabled;
		// Clip time up to which events have fired; below zero when the clip starts over.
		internal float fired = -1f;

		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationClip> _clips = new List<AnimationClip>();
		List<string> _names = new List<string>();
		[System.NonSerialized]
		List<AnimationState> _states = new List<AnimationState>();

		public AnimationState this[string name] { get { return State(name); } }

		AnimationState State(string name)
		{
			foreach (AnimationState s in _states)
			{
				if (s.name == name)
				{
					return s;
				}
			}
			AnimationClip c = null;
			int i = _names.IndexOf(name);
			if (i >= 0)
			{
				c = _clips[i];
			}
			else if (clip != null && clip.name == name)
			{
				c = clip;
			}
			if (c == null)
			{
				return null;
			}
			AnimationState st = new AnimationState();
			st.clip = c;
			st.name = name;
			_states.Add(st);
			return st;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			_clips.Add(clip);
			_names.Add(newName);
		}

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		// As in Unity: stops the others; a state already playing goes on without rewinding.
		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			AnimationState st = State(animation);
			if (st == null)
			{
				Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in _states)
			{
				if (s != st)
				{
					Halt(s);
				}
			}
			if (!st.enabled)
			{
				st.enabled = true;
				st.time = 0f;
				st.fired = -1f;
			}
			return true;
		}

		static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
			s.fired = -1f;
		}

		public void Stop()
		{
			foreach (AnimationState s in _states)
			{
				Halt(s);
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in _states)
			{
				s.time = 0f;
				s.fired = -1f;
			}
		}

		void OnEnable()
		{
			if (playAutomatically && clip != null)
			{
				Play();
			}
		}

		void Update()
		{
			foreach (AnimationState s in _states.ToArray())
			{
				if (!s.enabled)
				{
					continue;
				}
				s.time += Time.deltaTime * s.speed;
				float len = s.length;
				if (s.time < len)
				{
					Fire(s, s.time);
				}
				else
				{
					Fire(s, len);
					Halt(s);
				}
			}
		}

		void Fire(AnimationState s, float upTo)
		{
			float from = s.fired;
			s.fired = upTo;
			foreach (AnimationEvent e in s.clip._events)
			{
				if (e.time > from && e.time <= upTo && this)
				{
					Call(e);
				}
			}
		}

		// Calls the event's method by name on the scripts of this object, with the parameter its
		// signature asks for.
		void Call(AnimationEvent e)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
			{
				MethodInfo m = Engine.FindMethod(b.GetType(), e.functionName);
				if (m != null)
				{
					ParameterInfo[] p = m.GetParameters();
					m.Invoke(b, p.Length == 0 ? null : new object[] { Argument(p[0].ParameterType, e) });
				}
			}
		}

		static object Argument(System.Type type, AnimationEvent e)
		{
			if (type == typeof(int))
			{
				return e.intParameter;
			}
			if (type == typeof(float))
			{
				return e.floatParameter;
			}
			if (type == typeof(string))
			{
				return e.stringParameter;
			}
			if (type == typeof(AnimationEvent))
			{
				return e;
			}
			return e.objectReferenceParameter;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;
		// Every trigger set, in order, as hashes (see StringToHash).
		public List<int> triggers = new List<int>();
		public bool stopped;

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
			{
				h = (h ^ c) * 16777619;
			}
			return (int)h;
		}

		public void SetTrigger(int id)
		{
			triggers.Add(id);
		}

		public void Stop()
		{
			stopped = true;
		}
	}
}
