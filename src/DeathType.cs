/*
 * Three ways a run can end: falling, being crushed, or drowning.
 */
using UnityEngine;

public enum DeathType {
	Fall,
	Crush,
	Drown
}
