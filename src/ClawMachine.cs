/*
 * Runs the claw machine game. Through the IInputHandler callbacks, holding and releasing the play
 * button animates the button, and drags move the joystick and claw hand together. Releasing the
 * button while the machine is usable and the player can afford it deducts gems, raises
 * OnMachineStartPlaying and starts Play. Play runs PlaySequence, which plays the machine
 * animation, carries the claw hand to the drop point, releases the box and shows it in the gift
 * animation, and then GiveReward unlocks an item. _usable blocks movement and new plays from the
 * moment a play starts until Reset.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class ClawMachine : MonoBehaviour, IInputHandler
{
	public ClawJoystick joystick;
	public ClawHand clawHand;
	public Claw claw;
	public Animation showGiftAnimation;
	public Collider playButton;
	public Animation shakeAnimation;

	public AudioClip playButtonPressSound;
	public AudioClip playButtonReleaseSound;
	public AudioClip drumrollSound;

	public static event Action OnMachineStartPlaying;

	Animation _animation;
	bool _usable;
	bool _pressingButton;
	Unlockable _itemPicked;

	Vector3 _originalButtonPos;
	Vector3 _targetButtonPos;
	Vector3 _pressedButtonPos;

	void Awake()
	{
		_animation = GetComponent<Animation>();

		// The positions are copied structs, so the later change to _pressedButtonPos leaves the
		// other two untouched.
		_pressedButtonPos = _targetButtonPos = _originalButtonPos = playButton.transform.localPosition;
		// The pressed position differs only in local z.
		_pressedButtonPos.z = 0.961f;
	}

	void Update()
	{
		if (playButton.transform.localPosition != _targetButtonPos)
		{
			// The button slides toward its target at one unit per second.
			playButton.transform.localPosition = Vector3.MoveTowards(playButton.transform.localPosition, _targetButtonPos, Time.deltaTime);
		}
	}

	public void Reset()
	{
		StopAllCoroutines();

		joystick.Reset();
		claw.Reset();

		_usable = true;
		_pressingButton = false;

		showGiftAnimation.Rewind();
	}

	public void OnPress(Vector2 pos)
	{
		Collider hitCol = InputManager.Instance.TouchHit3DUICamera(pos);
		bool oldState = _pressingButton;
		// A press that lands anywhere else clears the pressed state without moving the button
		// back.
		_pressingButton = hitCol == playButton;

		if (_pressingButton)
		{
			_targetButtonPos = _pressedButtonPos;
		}

		// The press sound plays only on the change from not pressed to pressed, not on every press
		// event while held.
		if (!oldState && _pressingButton)
		{
			SoundManager.Instance.Play(playButtonPressSound);
		}
	}

	public void OnTap(Vector2 pos)
	{
		// A tap counts as a release only if it began on the play button.
		if (_pressingButton)
		{
			_pressingButton = false;
			_targetButtonPos = _originalButtonPos;

			OnPlayButtonPress();
			SoundManager.Instance.Play(playButtonReleaseSound);
		}
	}

	public void OnDrag(DragType type)
	{
		// Drags are ignored during a play and while the button is held.
		if (!_usable || _pressingButton)
		{
			return;
		}

		switch (type)
		{
			case DragType.Down:
				MoveDown();
				break;

			case DragType.Up:
				MoveUp();
				break;

			case DragType.Left:
				MoveLeft();
				break;

			case DragType.Right:
				MoveRight();
				break;

			case DragType.None:
				StopMoving();
				break;
		}
	}

	public void OnDragEnded()
	{
		if (_pressingButton)
		{
			_pressingButton = false;
			_targetButtonPos = _originalButtonPos;
		}

		// A drag ending always recenters the joystick and halts the hand, even if it ended over
		// the button.
		StopMoving();
	}

	void MoveDown()
	{
		joystick.MoveDown();
		clawHand.MoveDown();
	}

	void MoveUp()
	{
		joystick.MoveUp();
		clawHand.MoveUp();
	}

	void MoveLeft()
	{
		joystick.MoveLeft();
		clawHand.MoveLeft();
	}

	void MoveRight()
	{
		joystick.MoveRight();
		clawHand.MoveRight();
	}

	void StopMoving()
	{
		joystick.StopMoving();
		clawHand.StopMoving();
	}

	void OnClawGrab()
	{
		claw.Pick();
	}

	void OnPlayButtonPress()
	{
		if (_usable)
		{
			int cost = ClawMachineManager.Instance.costToPlay;

			if (GemManager.Instance.CanAfford(cost))
			{
				// _usable is cleared before the coroutine starts, so a second tap cannot start
				// another play or charge again.
				_usable = false;
				GemManager.Instance.DeductGems(cost);
				StartCoroutine(Play());

				if (OnMachineStartPlaying != null)
				{
					OnMachineStartPlaying();
				}
			}
			else
			{
				// When the player cannot afford the cost, nothing is charged and the alert offers
				// the gem store through OpenGemStore.
				AlertView.ShowMessage("You don't have enough gems to play. Get more?", "Yes!", OpenGemStore, true);
			}
		}
	}

	void OpenGemStore()
	{
		UIManager.OpenView(typeof(GemStoreView), 0f);
	}

	IEnumerator Play()
	{
		yield return StartCoroutine(PlaySequence());
		// The view is closed and the reward given only after the whole sequence has finished.
		UIManager.CloseCurrentView(false);
		GiveReward();
		yield return 0;
	}

	IEnumerator PlaySequence()
	{
		_usable = false;
		StopMoving();
		// The idle shake animation is stopped before the machine's own animation starts.
		shakeAnimation.Stop();

		_animation.Play();
		// Waits for the full length of the machine animation's clip.
		yield return new WaitForSeconds(_animation.clip.length);

		PerspectiveUICamera.Instance.PlayClawZoomOut();
		yield return new WaitForSeconds(0.1f);

		yield return StartCoroutine(clawHand.MoveToDropPosition());
		SoundManager.Instance.Play(drumrollSound);
		yield return StartCoroutine(clawHand.ReleaseBox());

		// Moves the box into the gift animation's transform, rotated 180 degrees about z at that
		// transform's origin.
		claw.AttachedBox.parent = showGiftAnimation.transform;
		claw.AttachedBox.localPosition = Vector3.zero;
		claw.AttachedBox.localRotation = Quaternion.Euler(0f, 0f, 180f);
		claw.AttachedBox.localScale = Vector3.one;

		// This coroutine is not awaited, so the hand returns while the gift animation plays.
		StartCoroutine(clawHand.MoveToBeginningPosition());

		showGiftAnimation.Play();
		yield return new WaitForSeconds(showGiftAnimation.clip.length);

		yield return 0;
	}

	void GiveReward()
	{
		// The box's tag decides whether a rare item is drawn.
		bool rareUnlockable = claw.AttachedBox.tag == "RareMysteryBox";
		_itemPicked = ClawMachineManager.Instance.Pick(rareUnlockable);
		CollectionManager.Instance.UnlockUnlockable(_itemPicked, UnlockMethod.Gambled, true);

		Stats.Add(Stats.CLAWMACHINE_PLAY_COUNT, 1);

		// Progress is saved right after the unlock and the play count change.
		Prefs.SaveAll();
	}
}
