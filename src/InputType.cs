/*
 * Kinds of input gesture, with None standing for no gesture at all.
 */
using UnityEngine;

public enum InputType {
	None,
	Press,
	Tap,
	Swipe
}
