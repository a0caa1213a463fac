/*
 * Moves the camera after its target each frame. Depth follows the target exactly, and height eases
 * toward the target plus the camera's starting height. Sideways movement begins only once the
 * target drifts far enough from screen center. The game-ready event puts the camera back at its
 * start position and targets the character; game end clears the target, which stops all movement.
 * Each frame's displacement is broadcast through OnCameraMove.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	Camera _cam;
	Vector2 _screenCenter;
	float _maxXDistance;
	float _currXDistance;
	bool _chasingXTarget = false;
	Vector3 _lastPosition;
	Vector3 _positionDelta;

	Transform _target;

	public static event System.Action<Vector3> OnCameraMove;
	public float _xChaseSpeed = 6.0f;
	public float maxXDistFromCenterPercent = 0.8f;
	public float _yChaseSpeed = 1.0f;

	Transform _transform;
	Vector3 _originalPosition;
	float _zOffset;
	float _yOffset;

	void Start ()
	{
		_cam = Camera.main;

		// Integer division, so an odd width drops the half pixel.
		_screenCenter = new Vector2(Screen.width / 2, Screen.height / 2);
		_transform = transform;
		_originalPosition = _transform.position;
		_zOffset = _transform.position.z;
		_yOffset = _transform.position.y;
		// Example: on a 1080-pixel-wide screen the center x is 540, so with 0.8 the chase begins
		// 432 pixels from center.
		_maxXDistance = _screenCenter.x * maxXDistFromCenterPercent;
		_chasingXTarget = false;

		_lastPosition = _transform.position;

		GameManager.OnGameReady += HandleGameReady;
		GameManager.OnGameEnd += StopFollowing;
	}

	void OnDestroy()
	{
		GameManager.OnGameReady -= HandleGameReady;
		GameManager.OnGameEnd -= StopFollowing;
	}
	
	public void SetTarget (Transform t)
	{
		_target = t;
	}

	void StopFollowing ()
	{
		SetTarget(null);
	}

	void HandleGameReady ()
	{
		_transform.position = _originalPosition;
		// Resetting the last position as well means the jump back to the start is not reported as
		// movement.
		_lastPosition = _originalPosition;
		SetTarget(MonoSingleton<GameManager>.Instance.character.transform);
	}

	void LateUpdate ()
	{	
		if (_target != null)
		{
			Vector3 newPosition = _transform.position;
			newPosition.z = _target.position.z;
			
			// Horizontal screen-pixel distance from center, taken as an absolute value so either
			// side counts the same.
			_currXDistance = Mathf.Abs(_cam.WorldToScreenPoint(_target.position).x - _screenCenter.x);
			
			// Chasing starts when the limit is reached and continues until the distance reads
			// zero, so small drifts inside the limit move nothing.
			if (!_chasingXTarget)
			{
				if (_currXDistance >= _maxXDistance)
				{
					_chasingXTarget = true;
				}
			}
			
			if (_chasingXTarget)
			{
				if (_currXDistance > 0)
				{
					// Here t = deltaTime * 6, about 0.1 at 60 fps, so the camera covers part of
					// the remaining gap each frame.
					newPosition.x = Mathf.SmoothStep(_transform.position.x, _target.position.x, Time.deltaTime * _xChaseSpeed);
				}
				else
				{
					_chasingXTarget = false;
				}
			}
			
			newPosition.y = Mathf.SmoothStep(_transform.position.y, _target.position.y + _yOffset, Time.deltaTime * _yChaseSpeed);
			// newPosition.z already equals the target's z, so the starting z is added as a fixed
			// depth offset.
			_transform.position = newPosition + (Vector3.forward * _zOffset);
			
			_positionDelta = _transform.position - _lastPosition;
			_lastPosition = _transform.position;
			if (OnCameraMove != null)
			{
				OnCameraMove(_positionDelta);
			}
		}
	}

}
