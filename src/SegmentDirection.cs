/*
 * Right or left direction for a segment; Right is the zero default value.
 */
using UnityEngine;

public enum SegmentDirection {
	Right,
	Left
}
