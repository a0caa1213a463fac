// The main scene's claw machine: the 3D machine the UI camera shows, and its manager.
using UnityEngine;

public static partial class Scenes
{
	static ClawMachine BuildClawMachine(Transform managers) { return null; }
}
