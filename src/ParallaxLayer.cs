/*
 * Moves every registered transform by a scaled share of each camera movement and by a constant
 * drift per second. AddObject and RemoveObject manage the list that both movements apply to.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
	public Vector3 cameraFollowAmount;
	public Vector3 constantFlow;
	public float scale = 1f;

	List<Transform> _objects = new List<Transform>();

	void Start()
	{
		CameraFollow.OnCameraMove += HandleOnCameraMove;
	}

	void OnDestroy()
	{
		CameraFollow.OnCameraMove -= HandleOnCameraMove;
	}

	void Update()
	{
		if (constantFlow.magnitude > 0f)
		{
			MoveObjects(constantFlow * Time.deltaTime);
		}
	}

	void HandleOnCameraMove(Vector3 delta)
	{
		// Scales each axis on its own. A follow amount of (0.5, 0, 0) turns a camera delta of (2,
		// 1, 0) into (1, 0, 0).
		delta.x *= cameraFollowAmount.x;
		delta.y *= cameraFollowAmount.y;
		delta.z *= cameraFollowAmount.z;

		MoveObjects(delta);
	}

	void MoveObjects(Vector3 delta)
	{
		foreach (Transform tr in _objects)
		{
			tr.localPosition += delta;
		}
	}

	public void AddObject(Transform obj)
	{
		// Overwrites the object's scale with a uniform layer scale.
		obj.localScale = Vector3.one * scale;
		_objects.Add(obj);
	}

	public void RemoveObject(Transform obj)
	{
		// Removing an object that is not in the list does nothing.
		_objects.Remove(obj);
	}

	public void RemoveAllObjects()
	{
		_objects.Clear();
	}
}
