// Plain stand-in for part of the Unity engine: the player loop (lifecycle messages, coroutines, Invoke, Destroy,
// scene loading) and SceneManager. Engine is not Unity's: it is the host's handle on the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			internal MonoBehaviour target;
			internal string method;
			internal double due;
			internal bool cancelled;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
		internal static readonly List<(string name, bool additive)> loads = new List<(string, bool)>();
		// Plug-in callbacks that arrive on the next frame, before Start and Update.
		internal static readonly List<Action> nextFrame = new List<Action>();
		internal static long tick;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> deferred = new List<GameObject>();
		static readonly HashSet<GameObject> deferredSet = new HashSet<GameObject>();
		static bool building;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Exceptions thrown by game code in messages and coroutines (logged, as Unity does, and kept here).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>True once Quit has run.</summary>
		public static bool HasQuit { get; private set; }

		/// <summary>A fresh world: no objects, scenes, coroutines; time, input, layers and screen reset; PlayerPrefs reloaded from disk.</summary>
		public static void Reset()
		{
			// Unloading the old world sends OnDisable and OnDestroy, as quitting a player does.
			foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.par is null) DestroyNow(g);
			foreach (var g in objects) g.destroyed = true;
			foreach (var c in components) c.destroyed = true;
			Physics.pendingTriggers.Clear();
			objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); loads.Clear(); nextFrame.Clear();
			scenes.Clear(); deferred.Clear(); deferredSet.Clear(); Exceptions.Clear();
			building = false;
			HasQuit = false;
			Time.Reset();
			Input.Reset();
			LayerMask.Reset();
			Application.platform = RuntimePlatform.WindowsPlayer;
			Screen.width = 1080;
			Screen.height = 1920;
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterLayer(int layer, string name) { LayerMask.names[layer] = name; }

		/// <summary>Loads a registered scene now (as SceneManager.LoadScene does at the end of a frame).</summary>
		public static void LoadScene(string name, bool additive = false)
		{
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered"); return; }
			if (!additive)
			{
				foreach (var g in objects.ToArray())
					if (!g.destroyed && g.transform.par is null && !g.keep && !g.asset) DestroyNow(g);
			}
			building = true;
			try { build(); }
			finally { building = false; }
			var list = deferred.ToArray();
			deferred.Clear();
			deferredSet.Clear();
			foreach (var g in list) RefreshOne(g);
		}

		/// <summary>Marks a hierarchy as an asset (prefab): never woken, not found, not destroyed by scene loads.</summary>
		public static void Prefab(GameObject root) { root.asset = true; }

		public static void Pause(bool paused) { SendAll("OnApplicationPause", paused); }
		public static void Quit()
		{
			if (HasQuit) return;
			HasQuit = true;
			SendAll("OnApplicationQuit", null);
			PlayerPrefs.Save();
		}
		static void SendAll(string message, object arg)
		{
			foreach (var c in components.ToArray()) if (c.awoken && !c.destroyed && c.go.Live) Call(c, message, arg);
		}

		public static void RunSeconds(float seconds)
		{
			for (int i = Mathf.RoundToInt(seconds * 60f); i > 0 && !HasQuit; i--) Frame();
		}

		/// <summary>One frame of 1/60 s: plug-in callbacks, Start, Update, Invoke, coroutines, LateUpdate, destruction, end of frame, scene loads.</summary>
		public static void Frame()
		{
			Time.Advance();
			var callbacks = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (var callback in callbacks) callback();
			for (int i = 0; i < components.Count; i++)
			{
				var c = components[i];
				if (c.enabledCalled && !c.started && !c.destroyed) { c.started = true; Call(c, "Start", null); }
			}
			Physics.SendTriggers();
			Each("Update");
			foreach (var i in invokes.ToArray())
			{
				if (i.cancelled || i.due > Time.timeD + 1e-6) continue;
				i.cancelled = true;
				if (!Call(i.target, i.method, null)) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
			tick++;
			foreach (var co in coroutines.ToArray())
				if (!co.done && co.yieldFrame < Time.frameCount && (co.kind == 0 || co.kind == 1 && Time.timeD + 1e-6 >= co.until)) co.Step();
			Each("LateUpdate");
			foreach (var d in destroyQueue.ToArray())
				if (d.due <= Time.timeD + 1e-6) { destroyQueue.Remove(d); DestroyNow(d.obj); }
			tick++;
			foreach (var co in coroutines.ToArray()) if (!co.done && co.kind == 2 && co.yieldTick < tick) co.Step();
			var l = loads.ToArray();
			loads.Clear();
			foreach (var s in l) LoadScene(s.name, s.additive);
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.cancelled);
			Input.EndFrame();
		}
		static void Each(string message)
		{
			for (int i = 0, n = components.Count; i < n; i++)
			{
				var c = components[i];
				if (c.enabledCalled && c.started && !c.destroyed) Call(c, message, null);
			}
		}

		internal static IEnumerable<Object> Live(Type type)
		{
			if (type.IsAssignableFrom(typeof(GameObject)))
				for (int i = 0; i < objects.Count; i++) if (objects[i].Live) yield return objects[i];
			if (type == typeof(GameObject)) yield break;
			for (int i = 0; i < components.Count; i++)
			{
				var c = components[i];
				if (type.IsInstanceOfType(c) && !c.destroyed && c.go.Live) yield return c;
			}
		}

		internal static void AddObject(GameObject g)
		{
			objects.Add(g);
			if (building && deferredSet.Add(g)) deferred.Add(g);
		}

		// Brings the lifecycle state of objects in line with their activity: Awake, OnEnable, OnDisable.
		internal static void Refresh(GameObject g)
		{
			foreach (var x in g.Tree(false, true).ToList()) RefreshOne(x);
		}
		static void RefreshOne(GameObject g)
		{
			foreach (var c in g.components.ToArray()) RefreshComponent(c);
		}
		internal static void RefreshComponent(Component c)
		{
			var g = c.go;
			if (building) { if (deferredSet.Add(g)) deferred.Add(g); return; }
			if (c.destroyed || g.destroyed || g.IsAsset) return;
			if (!c.awoken && g.activeInHierarchy) { c.awoken = true; Call(c, "Awake", null); }
			bool on = !c.destroyed && g.activeInHierarchy && (!(c is Behaviour b) || b.on);
			if (on && !c.enabledCalled) { c.enabledCalled = true; Call(c, "OnEnable", null); }
			else if (!on && c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable", null); }
			if (!g.activeInHierarchy && c is MonoBehaviour m) m.StopAllCoroutines();
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed || o is Transform) return;
			if (o is Component c)
			{
				if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable", null); }
				if (c.awoken) Call(c, "OnDestroy", null);
				Kill(c);
				c.go.components.Remove(c);
				return;
			}
			if (o is GameObject g)
			{
				var all = g.Tree(false, true).ToList();
				foreach (var x in all) foreach (var k in x.components.ToArray()) if (k.enabledCalled) { k.enabledCalled = false; Call(k, "OnDisable", null); }
				foreach (var x in all) foreach (var k in x.components.ToArray()) if (k.awoken && !k.destroyed) Call(k, "OnDestroy", null);
				foreach (var x in all) { foreach (var k in x.components) Kill(k); x.destroyed = true; }
				g.transform.par?.kids.Remove(g.transform);
				return;
			}
			o.destroyed = true;
		}
		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m) { m.StopAllCoroutines(); m.CancelInvoke(); }
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			c.Step();
			return c;
		}

		// A message method by name, of any access, declared on the type or a base: the parameterless one first, else one with one parameter.
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == 0)) found = m;
			return methods[(type, name)] = found;
		}

		internal static bool Call(object target, string name, object arg)
		{
			var m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1) args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				if (m.Invoke(target, args) is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
			}
			catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException : e); }
			return true;
		}

		internal static void Message(GameObject g, bool broadcast, string name, object arg, SendMessageOptions options)
		{
			bool found = false;
			foreach (var x in broadcast ? g.Tree(false, false).ToList() : new List<GameObject> { g })
				if (x.activeInHierarchy)
					foreach (var c in x.components.ToArray()) found |= Call(c, name, arg);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.loads.Add((sceneName, mode == LoadSceneMode.Additive)); }
	}
}
