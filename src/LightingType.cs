/*
 * Nine lighting moods; Unlockable and LightingScenePair each select one of them.
 */
using UnityEngine;

public enum LightingType {
	Sunny,
	DarkBlue,
	ThunderStorm,
	SunnySunset,
	Volcano,
	Icy,
	DanceFloor,
	Ocean,
	Mars
}
