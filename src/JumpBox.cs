using UnityEngine;

/// <summary>
/// A trigger where a tap jumps instead of turning.
/// </summary>
public class JumpBox : MonoBehaviour
{
	public float jumpSpeed = 9f;

	/// <summary>
	/// The Segment above the box in the hierarchy, or null.
	/// </summary>
	public Segment ParentSegment
	{
		get { return GetComponentInParent<Segment>(); }
	}
}
