// The main scene's level: layers, the pool, the level builder and its factories, the themes and lighting scenes,
// the effects, the player prefab and the cameras.
using UnityEngine;

public static partial class Scenes
{
	static void RegisterLightingScenes() { }
	static void BuildCameras() { }
	static void BuildLevel(Transform managers) { }
	static void BuildPlayer(Transform managers) { }
}
