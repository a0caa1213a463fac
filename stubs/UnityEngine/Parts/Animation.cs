// Plain stand-in for Unity's legacy Animation (clips with a name, a length and events; no curves are
// evaluated) and for the Animator, which only keeps the triggers it is given.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2, ClampForever = 8 }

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
		public WrapMode wrapMode;
		List<AnimationEvent> _events = new List<AnimationEvent>();

		public AnimationEvent[] events
		{
			get { return _events.ToArray(); }
			set { _events = new List<AnimationEvent>(value); }
		}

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
		public WrapMode wrapMode;
		// Clip time up to which events have fired; below zero when the clip starts over.
		internal float fired = -1f;

		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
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
			st.wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
			_states.Add(st);
			return st;
		}

		List<AnimationState> States()
		{
			foreach (string n in _names)
			{
				State(n);
			}
			if (clip != null)
			{
				State(clip.name);
			}
			return new List<AnimationState>(_states);
		}

		public IEnumerator GetEnumerator()
		{
			return States().GetEnumerator();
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
			foreach (AnimationState s in States())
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
			foreach (AnimationState s in States())
			{
				Halt(s);
			}
		}

		public void Rewind()
		{
			foreach (AnimationState s in States())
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
			foreach (AnimationState s in States())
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
				else if (s.wrapMode == WrapMode.Loop && len > 0f)
				{
					Fire(s, len);
					s.time %= len;
					s.fired = -1f;
					Fire(s, s.time);
				}
				else if (s.wrapMode == WrapMode.ClampForever)
				{
					s.time = len;
					Fire(s, len);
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
			foreach (AnimationEvent e in s.clip.events)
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
				for (System.Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						ParameterInfo[] p = m.GetParameters();
						if (m.Name != e.functionName || p.Length > 1)
						{
							continue;
						}
						m.Invoke(b, p.Length == 0 ? null : new object[] { Argument(p[0].ParameterType, e) });
						goto next;
					}
				}
				next:;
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
