// The scene builders' shared helpers: objects, private serialized fields, texts, buttons and animation clips,
// so that each scene reads as the list of what Unity's scene file would hold.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	public static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>An object placed at a local position under its parent.</summary>
	public static GameObject Part(string name, Transform parent, Vector3 at, params Type[] components)
	{
		var go = Obj(name, parent, components);
		go.transform.localPosition = at;
		return go;
	}

	/// <summary>Sets a field as the scene file would, private [SerializeField] ones included.</summary>
	public static void Set(object target, string field, object value)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>An asset: never woken, only copied by Instantiate and Spawn.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		var go = Obj(name, null, components);
		Engine.Prefab(go);
		return go;
	}

	public static Text Label(Transform parent, string name, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	public static AudioClip Sound(string name, float length = 0.2f)
	{
		return new AudioClip { name = name, length = length };
	}

	static readonly AudioClip press = Sound("ButtonPress"), release = Sound("ButtonRelease");

	public static Button Btn(Transform parent, string name, UnityAction onClick)
	{
		var button = Add<Button>(name, parent);
		var sound = button.gameObject.AddComponent<ButtonSound>();
		sound.pressSound = press;
		sound.releaseSound = release;
		button.onClick.AddListener(onClick);
		return button;
	}

	public static AnimationClip Clip(string name, float length, params AnimationEvent[] events)
	{
		var clip = new AnimationClip { name = name, length = length };
		foreach (var e in events) clip.AddEvent(e);
		return clip;
	}

	public static Animation Anim(GameObject go, params AnimationClip[] clips)
	{
		var animation = go.AddComponent<Animation>();
		animation.playAutomatically = false;
		foreach (var clip in clips) animation.AddClip(clip, clip.name);
		if (clips.Length > 0) animation.clip = clips[0];
		return animation;
	}
}
