using UnityEngine;

/// <summary>
/// Keeps a screen-space UI object over a world transform, as the main camera sees it.
/// </summary>
public class FollowTransformUIObject : MonoBehaviour
{
	/// <summary>
	/// Screen pixels added to the target's screen point.
	/// </summary>
	public Vector3 screenOffset;

	Transform _target;

	public void Follow(Transform target)
	{
		_target = target;
		LateUpdate();
	}

	void LateUpdate()
	{
		if (_target != null)
		{
			transform.position = Camera.main.WorldToScreenPoint(_target.position) + screenOffset;
		}
	}
}
