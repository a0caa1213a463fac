/*
 * A trigger volume that holds a list of tutorial messages. When an object on the "Character" layer
 * that has a Character component enters, it raises OnCharacterEnterTutorialBox with itself.
 * GetNextMessage then hands out the messages in order, and OnSpawned sets the position back to the
 * start.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Collider))]
public class TutorialBox : MonoBehaviour
{
	public static event Action<Character, TutorialBox> OnCharacterEnterTutorialBox;

	public string[] messages;
	public bool lastBox;
	public bool turnOrJumpOnTap;

	public bool HaveAnotherMessage { get { return _currentMessageIndex < messages.Length; } }

	int _characterLayer;

	int _currentMessageIndex;

	void Start()
	{
		_characterLayer = LayerMask.NameToLayer("Character");
	}

	void OnTriggerEnter(Collider col)
	{
		// Objects on other layers, and objects without a Character component, are ignored.
		if (col.gameObject.layer == _characterLayer)
		{
			Character character = col.gameObject.GetComponent<Character>();

			if (character != null && OnCharacterEnterTutorialBox != null)
			{
				OnCharacterEnterTutorialBox(character, this);
			}
		}
	}

	void OnSpawned()
	{
		_currentMessageIndex = 0;
	}

	public string GetNextMessage()
	{
		// Returns an empty string once the messages run out, and TutorialManager shows nothing for
		// it.
		string message = string.Empty;

		if (HaveAnotherMessage)
		{
			message = messages[_currentMessageIndex];
			_currentMessageIndex++;
		}

		return message;
	}
}
