/*
 * Four swipe directions plus None, passed to IInputHandler.OnDrag.
 */
using UnityEngine;

public enum DragType {
	Up,
	Down,
	Left,
	Right,
	None
}
