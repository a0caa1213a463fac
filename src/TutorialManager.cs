/*
 * Runs the in-game tutorial through speech bubbles. StartTutorial shows the first message after
 * one second and accepts input interactionDelay later. Entering a new TutorialBox shows its next
 * message and raises OnTutorialPause(true). Each accepted HandleUserInput hides the bubble, then
 * either shows the box's next message after 0.3 s or unpauses. After unpausing it completes the
 * tutorial at the last box, begins the run on the first dismissal, or forwards the tap. TutorialOn
 * and TutorialCompleted are stored through Prefs.
 */
using System;
using UnityEngine;

public class TutorialManager : MonoSingleton<TutorialManager>, IPersistable
{
	public static event Action<bool> OnTutorialPause;
	public static event Action OnTutorialComplete;
	public static event Action OnPlayerTap;

	public string firstMessage = "Hello!\nLet's Run!";
	public float interactionDelay = 0.25f;

	public bool InteractionEnabled { get; private set; }
	public bool TutorialOn { get; set; }
	public bool TutorialCompleted { get; set; }

	const string KEY_TUTORIAL_ON = "Tutorial.On";
	const string KEY_TUTORIAL_COMPLETED = "Tutorial.Completed";

	TutorialBox _currentBox;
	bool _lastBox;

	bool _beganRun;
	bool _turnOrJumpOnTap;
	bool _isPaused;

	public void StartTutorial()
	{
		InteractionEnabled = false;
		_beganRun = false;
		_currentBox = null;
		_lastBox = false;
		_turnOrJumpOnTap = false;

		// Starts marked as paused without raising OnTutorialPause.
		_isPaused = true;

		// Invoke calls methods by name, so renaming them would silently stop these calls.
		Invoke("ShowFirstMessage", 1f);
		Invoke("EnableUserInput", 1f + interactionDelay);
	}

	void Start()
	{
		Persistence.Register(this, Persistence.Priority.Normal);
		TutorialBox.OnCharacterEnterTutorialBox += HandleOnCharacterEnterTutorialBox;
	}

	void OnDestroy()
	{
		TutorialBox.OnCharacterEnterTutorialBox -= HandleOnCharacterEnterTutorialBox;
	}

	void ShowFirstMessage()
	{
		ShowMessage(firstMessage);
	}

	void HandleOnCharacterEnterTutorialBox(Character character, TutorialBox tutorialBox)
	{
		// Entering the same box again does not restart its messages.
		if (_currentBox != tutorialBox)
		{
			_currentBox = tutorialBox;
			_lastBox = tutorialBox.lastBox;
			_turnOrJumpOnTap = tutorialBox.turnOrJumpOnTap;

			ShowNextMessage();
		}
	}

	public void Load()
	{
		// With no saved values, the tutorial is on and not completed.
		TutorialOn = Prefs.GetBool(KEY_TUTORIAL_ON, true);
		TutorialCompleted = Prefs.GetBool(KEY_TUTORIAL_COMPLETED, false);
	}

	public void Save()
	{
		Prefs.SetBool(KEY_TUTORIAL_ON, TutorialOn);
		Prefs.SetBool(KEY_TUTORIAL_COMPLETED, TutorialCompleted);
	}

	void EnableUserInput()
	{
		// Once the tutorial is off, input is never enabled again.
		if (TutorialOn)
		{
			InteractionEnabled = true;
		}
	}

	void ShowNextMessage()
	{
		if (_currentBox != null)
		{
			string message = _currentBox.GetNextMessage();

			if (!string.IsNullOrEmpty(message))
			{
				ShowMessage(message);

				// Input stays blocked for interactionDelay after each bubble, so a quick tap
				// cannot dismiss it at once.
				Invoke("EnableUserInput", interactionDelay);

				// The pause event fires only on the change into the paused state.
				if (!_isPaused)
				{
					_isPaused = true;

					if (OnTutorialPause != null)
					{
						OnTutorialPause(true);
					}
				}
			}
		}
	}

	void ShowMessage(string message)
	{
		if (!string.IsNullOrEmpty(message))
		{
			OverlayManager.Instance.ShowSpeechBubble(GameManager.Instance.character.aboveHead, message);
		}
	}

	public void HandleUserInput()
	{
		if (TutorialOn && InteractionEnabled)
		{
			OverlayManager.Instance.HideSpeechBubble();
			InteractionEnabled = false;

			// More messages in the current box mean the game stays paused and no run or tap action
			// happens.
			if (_currentBox != null && _currentBox.HaveAnotherMessage)
			{
				Invoke("ShowNextMessage", 0.3f);
			}
			else
			{
				_isPaused = false;

				if (OnTutorialPause != null)
				{
					OnTutorialPause(false);
				}

				if (_lastBox)
				{
					TutorialCompleted = true;
					TutorialOn = false;

					if (OnTutorialComplete != null)
					{
						OnTutorialComplete();
					}
				}
				else
				{
					// The first dismissal outside the last box starts the run. Later ones forward
					// the tap only in boxes marked turnOrJumpOnTap.
					if (_beganRun)
					{
						if (_turnOrJumpOnTap && OnPlayerTap != null)
						{
							OnPlayerTap();
						}
					}
					else
					{
						GameManager.Instance.BeginRun();
						_beganRun = true;
					}
				}
			}
		}
	}
}
