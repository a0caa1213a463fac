// The main scene's views: UIManager with every view, their texts, buttons (each wired to what the scene calls),
// animations and parts, and the overlay with the speech bubble.
using UnityEngine;

public static partial class Scenes
{
	static void BuildViews(Transform managers, ClawMachine clawMachine) { }
}
