using UnityEngine;

public enum TurnDirection {
	/// <summary>
	/// Left is 0 here, unlike SegmentDirection, where Right is 0.
	/// </summary>
	Left,
	Right
}
