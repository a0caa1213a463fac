// Plain stand-in for part of the Unity engine: Component, Behaviour, MonoBehaviour (Invoke, coroutines) and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, enabledCalled, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public bool CompareTag(string tag) { return go.tag == tag; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return go.GetComponentInParent<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				Engine.RefreshComponent(this);
			}
		}
		public bool isActiveAndEnabled { get { return on && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.timeD + time }); }
		public void CancelInvoke() { CancelInvoke(null); }
		public void CancelInvoke(string methodName)
		{
			foreach (var i in Engine.invokes) if (i.target == this && (methodName == null || i.method == methodName)) i.cancelled = true;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			var r = m == null ? null : m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			if (r == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Engine.StartCoroutine(this, r, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines) if (c.owner == this && c.name == methodName) c.Stop(); }
		public void StopAllCoroutines() { foreach (var c in Engine.coroutines) if (c.owner == this) c.Stop(); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// A running coroutine: resumed by the engine according to what it last yielded.
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done;
		internal Coroutine child, waiter;
		internal int kind, yieldFrame; // kind: 0 next frame, 1 seconds, 2 end of frame, 3 another coroutine
		internal long yieldTick;
		internal double until;

		internal void Stop()
		{
			if (done) return;
			done = true;
			child?.Stop();
		}

		internal void Step()
		{
			if (done) return;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Engine.Report(e); more = false; }
			if (done) return;
			if (!more)
			{
				done = true;
				var w = waiter;
				waiter = null;
				if (w != null && !w.done && w.kind == 3) w.Step();
				return;
			}
			object y = routine.Current;
			yieldFrame = Time.frameCount;
			yieldTick = Engine.tick;
			child = null;
			kind = 0;
			if (y is WaitForSeconds s) { kind = 1; until = Time.timeD + s.seconds; }
			else if (y is WaitForEndOfFrame) kind = 2;
			else if (y is Coroutine c && !c.done) { kind = 3; c.waiter = this; }
			else if (y is IEnumerator e)
			{
				kind = 3;
				child = new Coroutine { owner = owner, routine = e, waiter = this };
				Engine.coroutines.Add(child);
				child.Step();
			}
		}
	}
}
