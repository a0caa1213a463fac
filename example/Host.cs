// The host's part that Unity plays on a device: it loads the game's scenes, runs the frames and turns typed
// commands into the input, app events and the plain view ("look") that a player would have.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	static Vector3 _mouse;

	/// <summary>A fresh world with the game's scenes, the splash scene loaded.</summary>
	public static void Start()
	{
		// The device's language: prices without a store price show as its currency.
		CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene(Scenes.Splash);
	}

	/// <summary>Runs one command and the frames it takes; returns what it prints (look) and false on quit.</summary>
	public static bool Run(string line, out string output)
	{
		output = null;
		var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
		case "wait": Engine.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture)); return true;
		case "tap": Key(KeyCode.Space, true); Key(KeyCode.Space, false); return true;
		case "key": Key(KeyName(arg), true); return true;
		case "keyup": Key(KeyName(arg), false); return true;
		case "mouse":
			var xy = arg.Split(' ');
			_mouse = new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
			Input.SetMouseButton(true, _mouse);
			break;
		case "mouseup": Input.SetMouseButton(false, _mouse); break;
		case "click": output = Click(arg); break;
		case "type":
			var field = Object.FindObjectOfType<InputField>();
			if (field == null) output = "no active input field";
			else field.text = arg;
			break;
		case "pause": Engine.Pause(true); break;
		case "resume": Engine.Pause(false); break;
		case "look": output = Look(); return true;
		case "quit": Engine.Quit(); return false;
		default: output = "unknown command: " + words[0]; return true;
		}
		Engine.Frame();
		return !Engine.HasQuit;
	}

	static KeyCode KeyName(string name)
	{
		KeyCode key;
		if (Enum.TryParse(name, true, out key)) return key;
		return (KeyCode)Enum.Parse(typeof(KeyCode), name + "Arrow", true);
	}

	static void Key(KeyCode key, bool down)
	{
		Input.SetKey(key, down);
		Engine.Frame();
	}

	static string Click(string name)
	{
		var button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name);
		if (button == null) return "no active button " + name;
		var data = new PointerEventData(EventSystem.current);
		foreach (var handler in button.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
		foreach (var handler in button.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(data);
		foreach (var handler in button.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
		return button.interactable ? null : name + " is not interactable";
	}

	/// <summary>The renderer's plain stand-in: the active views, texts and buttons, and where the character is.</summary>
	public static string Look()
	{
		var s = new StringBuilder();
		s.AppendLine("views: " + string.Join(", ", Object.FindObjectsOfType<BaseView>().Select(v => v.GetType().Name)));
		foreach (var text in Object.FindObjectsOfType<Text>())
			if (text.GetComponent<InputField>() == null) s.AppendLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
		foreach (var field in Object.FindObjectsOfType<InputField>()) s.AppendLine("  [" + field.name + ": " + field.text + "]");
		foreach (var button in Object.FindObjectsOfType<Button>())
		{
			var toggle = button.GetComponent<UISwitch>();
			s.AppendLine("  <" + button.name + (button.interactable ? "" : " (not interactable)") + (toggle == null ? "" : toggle.State ? " on" : " off") + ">");
		}
		var game = GameManager.Instance;
		var character = game != null ? game.character : null;
		if (character != null)
		{
			var p = character.transform.position;
			var velocity = character.GetComponent<CharacterController>().velocity;
			s.AppendFormat(CultureInfo.InvariantCulture, "character {0}, {1}, at ({2:0.0}, {3:0.0}, {4:0.0}), {5}, {6}",
				game.currentCharUnlockable.name, character.Alive ? "running" : "not running", p.x, p.y, p.z,
				velocity.x > 0.01f ? "heading right" : velocity.x < -0.01f ? "heading left" : "standing",
				Segments(character.GetComponent<CharLifeCheck>().LastKnownSegment ?? SegmentUnder(p)));
			s.AppendLine();
		}
		return s.ToString().TrimEnd();
	}

	/// <summary>The segment under a point, for a character that hasn't run yet.</summary>
	static Segment SegmentUnder(Vector3 position)
	{
		RaycastHit hit;
		return Physics.Raycast(position + Vector3.up * 0.5f, Vector3.down, out hit, 2f) ? hit.collider.GetComponentInParent<Segment>() : null;
	}

	static string Segments(Segment segment)
	{
		if (segment == null) return "on no segment";
		var all = (List<Segment>)typeof(LevelBuilder).GetField("_segments", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
			.GetValue(LevelBuilder.Instance);
		int i = all.IndexOf(segment);
		var next = i >= 0 && i + 1 < all.Count ? all[i + 1] : null;
		return "on " + Describe(segment) + (next != null ? ", next " + Describe(next) : "") + ", " + all.Count + " segments";
	}

	static string Describe(Segment segment)
	{
		return segment.name + " (" + segment.id + ", " + segment.Direction + ")";
	}
}
