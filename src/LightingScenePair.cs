/*
 * Serializable pair linking a LightingType value to a scene, referenced by name.
 */
using UnityEngine;

[System.Serializable]
public struct LightingScenePair {
	public LightingType lighting;
	public string sceneName;
}
