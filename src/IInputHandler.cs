/*
 * Contract for receiving press, tap, directional drag and drag-end input events.
 */
using UnityEngine;

public interface IInputHandler {
	void OnPress(Vector2 pos);
	void OnTap(Vector2 pos);
	void OnDrag(DragType type);
	void OnDragEnded();
}
