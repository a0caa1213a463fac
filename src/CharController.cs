/*
 * Runs the player character along a diagonal and turns it or makes it jump on each press.
 * StartRunning scales the movement vector by the tutorial or normal speed, hooks up tutorial
 * events or the input manager, and starts the Run coroutine. Each frame, Run checks that the
 * character is alive, then moves it, reports distance changes and tracks the current segment.
 * Presses made while descending are queued and replayed on landing. Trigger layers mark jump boxes
 * and crush or drown zones, and the death event stops running and plays a fall or crush sequence.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CapsuleCollider))]
[RequireComponent(typeof(CharLifeCheck))]
[RequireComponent(typeof(CharacterController))]
public class CharController : MonoBehaviour, IInputHandler 
{

	float _initialSpeed = 4.1f;
	float _maximumSpeed = 5.0f;
	float _tutorialSpeed = 3.5f;
	/// <summary>
	/// Equal x and z mean that scaling by a speed gives equal components; the sign of x is the
	/// heading.
	/// </summary>
	Vector3 _movementDirection = new Vector3(1, 0, 1);

	Transform _transform;
	float _gravity = -40;
	int _distance;

	JumpBox _inJumpBox;
	bool _jumping;
	InputType _playerInputQueued;
	bool _inAir;
	bool _pausedMovement;

	Segment _currentSegment;

	int _jumpBoxLayer;
	int _crushLayer;
	int _drownLayer;

	CharacterController _charController;
	CapsuleCollider _capsuleCollider;
	CharLifeCheck _lifeCheck;
	Rigidbody _rigidBody;

	Character _character;

	public static event System.Action<int> OnNewDistance;
	public static event System.Action<bool> OnAirStateChange;
	public static event System.Action OnJump;
	public static event System.Action<TurnDirection> OnTurn;
	
	void Start () 
	{
		SetupCharacterController ();
		SetupCapsuleCollider ();

		_character = GetComponent<Character>();
		_lifeCheck = GetComponent<CharLifeCheck>();
		
		_jumpBoxLayer = LayerMask.NameToLayer("JumpBox");
		_crushLayer = LayerMask.NameToLayer("CrushBox");
		_drownLayer = LayerMask.NameToLayer("DrownBox");

		_transform = transform;
		// The character faces 45 degrees until StartRunning turns it to 225.
		_transform.rotation = Quaternion.Euler(0f, 45f, 0f);
		_jumping = false;
		_inAir = false;

		CharDeath.OnDeath += HandleDeath;
	}

	void OnDestroy()
	{
		CharDeath.OnDeath -= HandleDeath;
	}

	void SetupCharacterController()
	{
		_charController = GetComponent<CharacterController> ();
		_charController.center = new Vector3 (0, 0.5f, 0);
		_charController.radius = 0.25f;
		_charController.height = 1f;
	}

	void SetupCapsuleCollider() 
	{
		_capsuleCollider = GetComponent<CapsuleCollider> ();
		_capsuleCollider.center = new Vector3 (0, 0.5f, 0);
		_capsuleCollider.radius = 0.25f;
		_capsuleCollider.height = 1f;
	}
	
	public void StartRunning ()
	{
		if (MonoSingleton<TutorialManager>.Instance.TutorialOn)
		{
			TutorialManager.OnTutorialPause += HandleOnTutorialPause;
			TutorialManager.OnTutorialComplete += HandleOnTutorialComplete;
			TutorialManager.OnPlayerTap += HandlePlayerInput;

			// Example: (1, 0, 1) * 3.5 gives (3.5, 0, 3.5).
			_movementDirection *= _tutorialSpeed;
		}
		else
		{
			MonoSingleton<InputManager>.Instance.Register(this);
			_movementDirection *= _initialSpeed;
		}

		// Started by name so that HandleDeath can stop it with StopCoroutine("Run").
		StartCoroutine("Run");
		_distance = 0;
		_transform.rotation = Quaternion.Euler(0, 225f, 0);
	}

	void HandleOnTutorialComplete ()
	{
		TutorialManager.OnTutorialPause -= HandleOnTutorialPause;
		TutorialManager.OnTutorialComplete -= HandleOnTutorialComplete;
		TutorialManager.OnPlayerTap -= HandlePlayerInput;

		MonoSingleton<InputManager>.Instance.Register(this);
	}

	void HandleOnTutorialPause (bool paused)
	{
		_pausedMovement = paused;
	}

	IEnumerator Run()
	{
		yield return null;

		while (true)
		{
			// StillAlive receives the airborne flag; a false result ends the loop for good.
			if (!_lifeCheck.StillAlive(_inAir))
			{
				break; 
			}

			// While paused the loop only waits, so no movement, distance or segment updates
			// happen.
			if (_pausedMovement)
			{
				yield return null;
				continue;
			}

			ApplyMovement();
			CheckDistance();
			UpdateCurrentSegment();
			yield return null;
		}
	}

	public void HandleDeath(DeathType type)
	{
		MonoSingleton<InputManager>.Instance.Unregister(this);
		StopCoroutine("Run");

		switch (type)
		{
		case DeathType.Fall:
			StartCoroutine(FallDeathSequence());
			break;
		case DeathType.Crush:
			FreeFall();
			break;
		}
	}

	IEnumerator FallDeathSequence()
	{
		// Zeroing motion and disabling the controller leaves the transform free for the manual
		// drop below.
		_movementDirection = Vector3.zero;
		_charController.enabled = false;

		MonoSingleton<SoundManager>.Instance.PlayCharPreFall();

		yield return new WaitForSeconds(0.5f);

		MonoSingleton<SoundManager>.Instance.PlayCharFall();

		_capsuleCollider.isTrigger = true;

		float fallSpeed = 50f;
		float distanceLeft = 50;

		// A 50-unit drop at 50 units per second, so about one second.
		while (distanceLeft > 0)
		{
			float distance = fallSpeed * Time.deltaTime;
			_transform.Translate(Vector3.down * distance, Space.World);
			distanceLeft -= distance;
			yield return 0;
		}
	}

	public void OnPress (Vector2 pos) 
	{
		HandlePlayerInput();
	}

	public void OnTap (Vector2 pos) 
	{
		
	}

	public void OnDrag (DragType type) 
	{

	}

	public void OnDragEnded () 
	{
	}

	void ApplyMovement ()	
	{	
		// z rises by 0.125 per second until it reaches 5; from 4.1 that takes 7.2 seconds. x
		// copies z's magnitude but keeps its own sign.
		if (_movementDirection.z < _maximumSpeed)
		{
			_movementDirection.z = Mathf.MoveTowards(_movementDirection.z, _maximumSpeed, Time.deltaTime * 0.125f);

			if (_movementDirection.x > 0)
			{
				_movementDirection.x = _movementDirection.z;
			}
			else
			{
				_movementDirection.x = -_movementDirection.z;
			}
		}

		// Gravity adds -40 per second to y. Jump is the only place that raises y again.
		_movementDirection.y += _gravity * Time.deltaTime;
	
		_charController.Move (_movementDirection * Time.deltaTime);
		
		if (!_charController.isGrounded)
		{
			_inAir = true;
		}
		
		// Landing after a jump or fall clears both flags, raises OnAirStateChange(false) and
		// replays any queued press.
		if (_jumping || _inAir)
		{
			if (_charController.isGrounded)
			{
				_jumping = false;
				_inAir = false;

				if (OnAirStateChange != null)
				{
					OnAirStateChange(_inAir);
				}

				if (_playerInputQueued != InputType.None)
				{
					HandlePlayerInput();
					_playerInputQueued = InputType.None;
				}
			}
		}
	}

	void HandlePlayerInput ()
	{
		if (_charController != null)
		{
			// On the ground a press jumps when eligible and otherwise reverses direction.
			if (_charController.isGrounded)
			{
				if (EligibleToJump())
				{
					Jump();
				}
				else
				{
					ChangeDirection();
				}
			}
			else
			{
				// In the air only presses made while descending count, and they wait for landing.
				if (_charController.velocity.y < 0)
				{
					_playerInputQueued = InputType.Tap;
				}
			}
		}
	}

	/// <summary>
	/// A jump needs a current jump box and a heading that matches a segment. If the box has a
	/// parent segment, it must be the current segment, unless it is a 3x1 segment. A box with no
	/// parent segment is checked against the current segment.
	/// </summary>
	bool EligibleToJump ()
	{
		if (_inJumpBox != null)
		{
			if (_inJumpBox.ParentSegment != null)
			{	
				if (_inJumpBox.ParentSegment == _currentSegment)
				{
					if (IsFacingSameDirectionAsSegment(_inJumpBox.ParentSegment))
					{
						return true;
					}
				}
				else if (_inJumpBox.ParentSegment.id == SegmentID.Segment_3x1)
				{
					if (IsFacingSameDirectionAsSegment(_inJumpBox.ParentSegment))
					{
						return true;
					}
				}
			}
			else if (IsFacingSameDirectionAsSegment(_currentSegment))
			{
				return true;
			}
		
		}

		return false;
	}

	void CheckDistance()
	{
		// Floor of z over the unit distance, so OnNewDistance fires once each time the character
		// crosses into a new unit.
		int distance = Mathf.FloorToInt(_transform.position.z / GameConstants.runUnitDistance);

		if (distance != _distance)
		{
			_distance = distance;
			
			if (OnNewDistance != null)
			{
				OnNewDistance(_distance);
			}
		}
	}

	void UpdateCurrentSegment()
	{
		Segment seg = _lifeCheck.LastKnownSegment;

		// On entering a new segment, the segment behind it collapses, except on the first segment.
		// The new segment then starts its own collapse countdown.
		if (seg != null && seg != _currentSegment)
		{
			if (_currentSegment != null)
			{
				Segment segmentBehind = MonoSingleton<LevelBuilder>.Instance.SegmentBehind(seg);

				if (segmentBehind != null)
				{
					segmentBehind.Collapse();
				}
			}

			_currentSegment = seg;
			_currentSegment.BeginCountdownToCollapse();
		}
	}

	void Jump ()
	{
		if (_charController.isGrounded)
		{
			if (_inJumpBox != null)
			{
				// The box's jumpSpeed is used when inside one, otherwise a fixed 9.
				_movementDirection.y = _inJumpBox.jumpSpeed;
			}
			else
			{
				_movementDirection.y = 9.0f;
			}

			_jumping = true;

			if (OnAirStateChange != null)
			{
				OnAirStateChange(_jumping);
			}

			if (OnJump != null)
			{
				OnJump();
			}
		}
	}


	bool IsFacingSameDirectionAsSegment (Segment segment)
	{
		if (segment == null)
		{
			return false;
		}

		// Left segments require a negative x heading and right segments a positive one.
		return ((segment.Direction) == SegmentDirection.Left && _movementDirection.x < 0) ||
			(segment.Direction == SegmentDirection.Right && _movementDirection.x > 0);
	}

	void ChangeDirection ()
	{
		_movementDirection.x *= -1;
		// Negating every Euler angle mirrors the yaw: 225 degrees becomes -225, which is the same
		// as 135.
		_transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles * -1);

		if (OnTurn != null)
		{
			TurnDirection dir = _movementDirection.x < 0 ? TurnDirection.Left : TurnDirection.Right;
			OnTurn(dir);
		}
	}

	void OnTriggerEnter (Collider col) 
	{
		// Triggers are ignored once the character is no longer alive.
		if (_character != null && _character.Alive)
		{
			if (col.gameObject.layer == _jumpBoxLayer)
			{
				_inJumpBox = col.GetComponent<JumpBox>();
			}
			else if (col.gameObject.layer == _crushLayer)
			{
				// Death is routed through the static CharDeath event, which reaches HandleDeath
				// here and every other subscriber.
				CharDeath.TriggerDeath(DeathType.Crush);
			}
			else if (col.gameObject.layer == _drownLayer)
			{
				CharDeath.TriggerDeath(DeathType.Drown);
			}
		}
	}

	void FreeFall ()
	{
		// Reuses an existing Rigidbody or adds one, then hands the body to physics gravity with
		// its rotation locked.
		if (_rigidBody == null)
		{
			_rigidBody = _transform.GetComponent<Rigidbody>();

			if (_rigidBody == null)
			{
				_rigidBody = gameObject.AddComponent<Rigidbody>();
			}
		}

		_rigidBody.freezeRotation = true;
		_rigidBody.useGravity = true;
		_rigidBody.isKinematic = false;
	}

	void OnTriggerExit (Collider col) 
	{
		// Any jump-box exit clears the stored box.
		if (col.gameObject.layer == _jumpBoxLayer)
		{
			_inJumpBox = null;
		}
	}
}
