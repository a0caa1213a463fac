/*
 * Turns raw touch, mouse and keyboard input into press, tap, drag and drag-end calls on one
 * registered handler. Register stores the handler as pending, and a coroutine installs it at the
 * end of the frame; Unregister clears it from either slot. Each frame, Update sends input down the
 * touch path on iOS and Android and down the keyboard and mouse path elsewhere. Both pointer paths
 * share the press position, the dragging flag and the last direction: HandlePress resets them,
 * HandlePossibleDrag updates them and HandleRelease clears them. TouchHit3DUICamera separately
 * raycasts a screen point through uiCamera3D.
 */
using UnityEngine;
using System.Collections;

public class InputManager : MonoSingleton<InputManager>
{
	public Camera uiCamera3D;

	IInputHandler _currenHandler;
	IInputHandler _pendingHandler;
	Vector2 _tapBeginPos;
	bool _dragging = false;
	/// <summary>
	/// Minimum distance in screen pixels along the dominant axis before a movement counts as a
	/// drag.
	/// </summary>
	public int dragThreshold = 40;
	/// <summary>
	/// Direction last reported, so OnDrag fires only when the direction changes and not on every
	/// frame of movement.
	/// </summary>
	DragType _lastDragDirection = DragType.None;

	public void Register(IInputHandler handler)
	{
		_pendingHandler = handler;
		StartCoroutine(RegisterHandler(handler));
	}

	public void Unregister(IInputHandler handler)
	{
		if (_currenHandler == handler)
		{
			_currenHandler = null;
		}
		if (_pendingHandler == handler)
		{
			_pendingHandler = null;
		}
	}

	IEnumerator RegisterHandler(IInputHandler handler)
	{
		yield return new WaitForEndOfFrame();

		// A handler unregistered, or replaced by a later Register, during the wait is not installed.
		if (_pendingHandler == handler)
		{
			_currenHandler = handler;
		}
	}

	void Update()
	{
		// No input is read until a handler is installed, so input during the deferred registration
		// frame goes unhandled.
		if (_currenHandler != null)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer
				|| Application.platform == RuntimePlatform.Android)
			{
				HandleTouchInput();
			}
			else
			{
				HandlePCInput();
			}
		}
	}

	void HandleTouchInput()
	{
		if (Input.touchCount > 0)
		{
			// Only the first touch is tracked, and the Stationary and Canceled phases produce no
			// call.
			Touch _touch = Input.GetTouch(0);

			if (_touch.phase == TouchPhase.Began)
			{
				HandlePress(_touch.position);
			}
			else if (_touch.phase == TouchPhase.Moved)
			{
				HandlePossibleDrag(_touch.position);
			}
			else if (_touch.phase == TouchPhase.Ended)
			{
				HandleRelease(_touch.position);
			}
		}
	}

	void HandlePCInput()
	{
		// The single else-if chain delivers at most one event per frame, with keyboard input
		// taking precedence over the mouse.
		if (Input.GetKeyDown(KeyCode.Space))
		{
			_currenHandler.OnPress(Vector2.zero);
		}
		else if(Input.GetKeyUp(KeyCode.Space))
		{
			_currenHandler.OnTap(Vector2.zero);
		}
		else if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			_currenHandler.OnDrag(DragType.Up);
		}
		else if(Input.GetKeyDown(KeyCode.DownArrow))
		{
			_currenHandler.OnDrag(DragType.Down);
		}
		else if(Input.GetKeyDown(KeyCode.LeftArrow))
		{
			_currenHandler.OnDrag(DragType.Left);
		}
		else if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			_currenHandler.OnDrag(DragType.Right);
		}
		else if(Input.GetKeyUp(KeyCode.UpArrow)
			||Input.GetKeyUp(KeyCode.DownArrow)
			||Input.GetKeyUp(KeyCode.LeftArrow)
			||Input.GetKeyUp(KeyCode.RightArrow))
		{
			_currenHandler.OnDragEnded();
		}
		// for just in case
		else if (Input.GetMouseButtonDown(0))
		{
			HandlePress(Input.mousePosition);
		}
		else if (Input.GetMouseButton(0))
		{
			HandlePossibleDrag(Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			HandleRelease(Input.mousePosition);
		}
	}

	void HandlePress(Vector2 pos)
	{
		_tapBeginPos = pos;
		_dragging = false;
		_lastDragDirection = DragType.None;

		_currenHandler.OnPress(_tapBeginPos);
	}

	void HandlePossibleDrag(Vector2 pos)
	{
		var _dragType = FindDragType(_tapBeginPos, pos);
		if (_dragging == false && _dragType != DragType.None)
		{
			_dragging = true;
		}

		// Once dragging is latched, a move back inside the threshold yields None, which differs
		// from the last direction and is reported too.
		if (_dragging && _dragType != _lastDragDirection)
		{
			_currenHandler.OnDrag(_dragType);
		}

		_lastDragDirection = _dragType;
	}

	void HandleRelease(Vector2 pos)
	{
		if (_dragging == false)
		{
			_currenHandler.OnTap(pos);
		}
		else
		{
			_currenHandler.OnDragEnded();
		}

		_dragging = false;
		_lastDragDirection = DragType.None;
	}

	#region Check Collider

	public Collider TouchHit3DUICamera(Vector2 pos)
	{
		return TouchHit(uiCamera3D, pos);
	}

	#endregion

	Collider TouchHit(Camera cam, Vector2 pos)
	{
		Ray _ray = cam.ScreenPointToRay(pos);
		RaycastHit _hit;
		bool _bResult = Physics.Raycast(_ray, out _hit);
		if (_bResult)
		{
			return _hit.collider;
		}
		return null;
	}

	DragType FindDragType(Vector2 initPos, Vector2 currentPos)
	{
		var dt = currentPos - initPos;
		var xComponent = Mathf.Abs(dt.x);
		var yComponent = Mathf.Abs(dt.y);

		// Ties go to the vertical axis: a move from (100,100) to (140,140) gives Up.
		if (xComponent > yComponent)
		{
			if (xComponent >= dragThreshold)
			{
				if (dt.x < 0)
				{
					// to the left
					return DragType.Left;
				}
				else
				{
					return DragType.Right;
				}
			}
		}
		else
		{
			if (yComponent >= dragThreshold)
			{
				if (dt.y < 0)
				{
					// downwards
					return DragType.Down;
				}
				else
				{
					return DragType.Up;
				}
			}


		}
		return DragType.None;
	}
}
