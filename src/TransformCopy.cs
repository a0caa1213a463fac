using UnityEngine;

/// <summary>
/// A transform's local position, rotation and scale, kept to be restored later.
/// </summary>
public class TransformCopy
{
	public Vector3 localPosition;
	public Quaternion localRotation;
	public Vector3 localScale;
}
