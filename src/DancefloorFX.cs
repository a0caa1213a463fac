/*
 * Fades an attached Light toward a random color at a random rate, then picks a new color, forever.
 * The three serializable range structs supply those random values through PickRandom.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(Light))]
public class DancefloorFX : MonoBehaviour {
	public ColorRange colorRange;
	public FloatRange colorChangeSpeedRange;

	Light _light;

	void Start () {
		_light = GetComponent <Light> ();
		StartCoroutine(CycleLights ());
	}

	IEnumerator CycleLights () {
		while (true) {
			yield return StartCoroutine(ChangeColor ());
		}
	}

	IEnumerator ChangeColor () {
		Color col = colorRange.PickRandom ();
		float speed = colorChangeSpeedRange.PickRandom ();
		Color tolerance = new Color (.05f, .05f, .05f, .05f);

		Light l = _light;

		// Lerp closes only a fraction of the gap each frame, so the color nears the target without
		// reaching it; the loop ends once r, g and b are each within 0.05. With speed 2 at 50 fps,
		// each frame closes 4% of the remaining gap.
		while (Mathf.Abs (l.color.r - col.r) > tolerance.r || Mathf.Abs (l.color.g - col.g) > tolerance.g || Mathf.Abs (l.color.b - col.b) > tolerance.b) {
			l.color = Color.Lerp (l.color, col, Time.deltaTime * speed);
			yield return null;
		}
	}
}

[System.Serializable]
public struct IntRange {
	public int min;
	public int max;

	public IntRange (int _min, int _max) {
		min = _min;
		max = _max;
	}

	public int PickRandom () {
		// The int overload of Random.Range excludes max, so adding 1 makes max reachable: (1, 3)
		// yields 1, 2 or 3.
		return Random.Range (min, max + 1);
	}
}

[System.Serializable]
public struct FloatRange {
	public float min;
	public float max;

	public FloatRange (float _min, float _max) {
		min = _min;
		max = _max;
	}

	public float PickRandom () {
		return Random.Range (min, max);
	}
}

[System.Serializable]
public struct ColorRange {
	public Color min;
	public Color max;

	public ColorRange (Color _min, Color _max) {
		min = _min;
		max = _max;
	}

	public Color PickRandom () {
		// Channels are picked independently, and the three-argument Color sets alpha to 1.
		return new Color (Random.Range (min.r, max.r), Random.Range (min.g, max.g), Random.Range (min.b, max.b));
	}
}
