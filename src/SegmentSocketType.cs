/*
 * Three socket positions on a segment; Left is the zero default value.
 */
using UnityEngine;

public enum SegmentSocketType {
	Left,
	Right,
	Center
}
