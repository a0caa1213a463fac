// Plain stand-in for part of the Unity engine: UnityEngine.GameObject (components, activation, tags, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep, asset;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			Engine.AddObject(this);
		}
		public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (var t = _transform; !(t is null); t = t.par) if (!t.go.active) return false;
				return true;
			}
		}
		// Active in the hierarchy and not part of a prefab (asset) hierarchy.
		internal bool Live
		{
			get
			{
				for (var t = _transform; !(t is null); t = t.par) if (!t.go.active || t.go.asset) return false;
				return !destroyed;
			}
		}
		internal bool IsAsset
		{
			get
			{
				for (var t = _transform; !(t is null); t = t.par) if (t.go.asset) return true;
				return false;
			}
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Engine.components.Add(c);
		}
		internal void SetTransform(Transform t) { _transform = t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(_transform is RectTransform)) _transform.MoveTo(new RectTransform());
				return _transform;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.RefreshComponent(c);
			return c;
		}

		// The objects of this hierarchy (down: self and descendants, up: self and ancestors), skipping inactive ones unless asked.
		internal IEnumerable<GameObject> Tree(bool up, bool includeInactive)
		{
			if (up)
			{
				for (var t = _transform; !(t is null); t = t.par)
					if (includeInactive || t.go.activeInHierarchy) yield return t.go;
				yield break;
			}
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var k in _transform.kids.ToArray())
				foreach (var g in k.go.Tree(false, includeInactive)) yield return g;
		}
		static T First<T>(IEnumerable<GameObject> gos) { return (T)(object)FirstOf(typeof(T), gos); }
		static T[] All<T>(IEnumerable<GameObject> gos)
		{
			var l = new List<T>();
			foreach (var g in gos) foreach (var c in g.components) if (c is T t) l.Add(t);
			return l.ToArray();
		}
		static Component FirstOf(Type type, IEnumerable<GameObject> gos)
		{
			foreach (var g in gos) foreach (var c in g.components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return First<T>(new[] { this }); }
		public Component GetComponent(Type type) { return FirstOf(type, new[] { this }); }
		public T[] GetComponents<T>() { return All<T>(new[] { this }); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return First<T>(Tree(false, includeInactive)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return All<T>(Tree(false, includeInactive)); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return First<T>(Tree(true, includeInactive)); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Message(this, false, methodName, value, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Message(this, true, methodName, parameter, options); }
	}
}
