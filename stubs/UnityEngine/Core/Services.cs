// Plain stand-in for part of the Unity engine: Time, Application, Debug, Input (set by the host), Screen, PlayerPrefs, LayerMask.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD, realtimeD;
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; private set; } = 1f / 60f;
		public static float unscaledDeltaTime { get; private set; } = 1f / 60f;
		public static int frameCount { get; private set; }
		public static float time { get { return (float)timeD; } }
		public static float realtimeSinceStartup { get { return (float)realtimeD; } }

		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = 1f / 60f;
			deltaTime = unscaledDeltaTime * timeScale;
			timeD += timeScale / 60.0;
			realtimeD += 1.0 / 60.0;
		}
		internal static void Reset()
		{
			timeD = realtimeD = 0;
			frameCount = 0;
			timeScale = 1f;
			deltaTime = unscaledDeltaTime = 1f / 60f;
		}
	}

	public static class Application
	{
		/// <summary>A desktop player; the host may change it.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "unity-persistent-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Keys and mouse button 0 are set by the host between frames; "Down"/"Up" hold for the frame after the change.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool mouse, mouseDown, mouseUp;

		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return default(Touch); }

		public static void SetKey(KeyCode key, bool isDown)
		{
			if (isDown ? held.Add(key) : held.Remove(key)) (isDown ? down : up).Add(key);
		}
		public static void SetMouseButton(bool isDown, Vector3 position)
		{
			mousePosition = position;
			if (mouse == isDown) return;
			mouse = isDown;
			if (isDown) mouseDown = true; else mouseUp = true;
		}
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			mouseDown = mouseUp = false;
		}
		internal static void Reset()
		{
			EndFrame();
			held.Clear();
			mouse = false;
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}

	// Kept in a text file under Application.persistentDataPath: one "type<TAB>key<TAB>value" a line, escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static Dictionary<string, object> Prefs { get { return prefs ?? (prefs = Load()); } }
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
		static Dictionary<string, object> Load()
		{
			var d = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return d;
			foreach (var line in File.ReadAllLines(FilePath))
			{
				var p = line.Split('\t');
				if (p.Length != 3) continue;
				var key = Unesc(p[1]);
				var v = Unesc(p[2]);
				if (p[0] == "i") d[key] = int.Parse(v, CultureInfo.InvariantCulture);
				else if (p[0] == "f") d[key] = float.Parse(v, CultureInfo.InvariantCulture);
				else d[key] = v;
			}
			return d;
		}
		internal static void Reload() { prefs = null; }

		public static void Save()
		{
			var b = new StringBuilder();
			foreach (var kv in Prefs)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(v)).Append('\n');
			}
			File.WriteAllText(FilePath, b.ToString());
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }
		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
	}

	public struct LayerMask
	{
		internal static string[] names;
		static LayerMask() { Reset(); }
		internal static void Reset()
		{
			names = new string[32];
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
		}

		int mask;
		public int value { get { return mask; } set { mask = value; } }
		public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}
}
