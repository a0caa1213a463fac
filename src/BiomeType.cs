/*
 * Lists six biome kinds, keyed by BiomeMaterialSet and chosen per Unlockable.
 */
using UnityEngine;

public enum BiomeType {
	Grass,
	Snow,
	Desert,
	Savannah,
	Mars,
	Ocean
}
