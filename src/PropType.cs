/*
 * Categories of prop, with None standing for the absence of any prop.
 */
using UnityEngine;

public enum PropType {
	None,
	Decorative,
	ActiveObstacle2x2,
	Gem,
	JumpObstacle
}
