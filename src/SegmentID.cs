using UnityEngine;

public enum SegmentID {
	None = 0,
	/// <summary>
	/// Numbering starts at 1 and Start_Segment sits apart at 100. None is 0: no segment.
	/// </summary>
	Bridge = 1,
	Segment_1x1,
	Segment_2x1,
	Segment_2x2,
	Segment_3x1,
	Segment_Bonus,
	Start_Segment = 100
}
