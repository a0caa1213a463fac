/*
 * Inspector-editable records linking a prop theme to its prop prefabs plus a log variant, and a
 * biome to four segment materials.
 */
using UnityEngine;
using System.Security.Permissions;

[System.Serializable]
public struct DecorativePropSet {
	public DecorativePropType propSet;
	public GameObject[] propObjects;
	public GameObject logVariant;
}

[System.Serializable]
public struct BiomeMaterialSet {
	public BiomeType biome;
	public Material segmentTopMaterial;
	public Material segmentBottomMaterial;
	public Material segmentFluidMaterial;
	public Material segmentBridgeMaterial;
}
