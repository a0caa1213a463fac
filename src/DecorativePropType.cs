/*
 * Eleven decorative prop themes; DecorativePropSet and Unlockable each select one.
 */
using UnityEngine;

public enum DecorativePropType {
	Forest,
	Barren,
	FrozenForest,
	Grassland,
	Glacier,
	GemForest,
	Farm,
	Jungle,
	Beach,
	Coral,
	Space
}
