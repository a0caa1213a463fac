/*
 * Six character sound cues; the three death cues mirror DeathType's values.
 */
using UnityEngine;

public enum CharacterSoundTypes {
	Start,
	Turn,
	Jump,
	DeathFall,
	DeathCrush,
	DeathDrown
}
