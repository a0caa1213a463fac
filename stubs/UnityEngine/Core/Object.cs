// Plain stand-in for part of the Unity engine: UnityEngine.Object (Unity's null, Destroy, Instantiate, Find, DontDestroyOnLoad).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return (other == null || other is Object) && Same(this, other as Object); }

		static bool Same(Object a, Object b)
		{
			if (a is null) return b is null || b.destroyed;
			if (b is null) return a.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!(obj is null)) Engine.destroyQueue.Add((obj, Time.timeD + t)); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (!(go is null)) go.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { foreach (var o in Engine.Live(type)) return o; return null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return new List<Object>(Engine.Live(typeof(T))).ConvertAll(o => (T)o).ToArray(); }

		public static Object Instantiate(Object original) { return Clone(original, false, default, default); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		// Copies the whole hierarchy, then wakes it (or defers the waking while a scene is being built).
		static Object Clone(Object original, bool pose, Vector3 pos, Quaternion rot)
		{
			var src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
			{
				var o = (Object)original.MemberwiseClone();
				o.id = ++nextId;
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(src, null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform && !(c is RectTransform)))
				{
					CopyFields(c, pair.Value, map);
					if (c is Behaviour b) ((Behaviour)pair.Value).on = b.on;
				}
			copy.name = src.name + "(Clone)";
			var t = copy.transform;
			t.position = pose ? pos : src.transform.position;
			t.rotation = pose ? rot : src.transform.rotation;
			Engine.Refresh(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g.active = s.active;
			map[s] = g;
			foreach (var c in s.components)
			{
				if (c is Transform st)
				{
					if (st is RectTransform) g.transform.MoveTo(new RectTransform());
					g.transform.localPosition = st.localPosition;
					g.transform.localRotation = st.localRotation;
					g.transform.localScale = st.localScale;
					map[c] = g.transform;
					continue;
				}
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(n);
				map[c] = n;
			}
			if (!(parent is null)) { g.transform.par = parent; parent.kids.Add(g.transform); }
			foreach (var k in s.transform.kids) CopyTree(k.gameObject, g.transform, map);
			return g;
		}

		static readonly HashSet<Type> stops = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(object) };
		static bool Own(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (var t = src.GetType(); t != null && !stops.Contains(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && (Own(t) || !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Own(t)
				|| t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v is Delegate d)
			{
				Delegate r = null;
				foreach (var p in d.GetInvocationList())
					r = Delegate.Combine(r, p.Target is Object po && map.TryGetValue(po, out var pm) ? Delegate.CreateDelegate(p.GetType(), pm, p.Method) : p);
				return r;
			}
			var t = v.GetType();
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && t.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var x in l) nl.Add(CopyValue(x, map));
				return nl;
			}
			if (v is IDictionary dict && t.IsGenericType)
			{
				var nd = (IDictionary)Activator.CreateInstance(t);
				foreach (DictionaryEntry e in dict) nd[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return nd;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false)) return v;
			var n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, n, map);
			return n;
		}
	}
}
