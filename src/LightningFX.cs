/*
 * Makes an attached Light flicker like lightning. After a random wait, a random number of strikes
 * each ramp the light toward a random intensity and color, then back to the values captured in
 * Start. Nested coroutines make each stage finish before the next one begins. StopLightning
 * cancels everything and restores the captured values.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(Light))]
public class LightningFX : MonoBehaviour {
	public IntRange strikeRange;
	public FloatRange rampRange;
	public ColorRange colorRange;
	public FloatRange intensityRange;
	public FloatRange frequencyRange;

	Light _light;
	Color _originalColor;
	float _originalIntensity;

	void Start () {
		_light = GetComponent <Light> ();
		_originalColor = _light.color;
		_originalIntensity = _light.intensity;

		BeginLightning ();
	}

	//Stop/Start Coroutines
	void BeginLightning () {
		// Stopping first keeps two cycles from driving the same light at once.
		StopLightning ();
		StartCoroutine (CycleLighting ());
	}

	void StopLightning () {
		StopAllCoroutines ();
		CancelInvoke ();
		Reset ();
	}

	//Lightning Coroutines
	IEnumerator CycleLighting () {
		while (true) {
			yield return new WaitForSeconds (frequencyRange.PickRandom ());
			yield return StartCoroutine (StrikeCycle ());
		}
	}

	IEnumerator StrikeCycle () {
		// An IntRange max is inclusive, and a result of 0 skips striking until the next wait.
		int numberOfStrikes = strikeRange.PickRandom ();

		for (int i = 0; i < numberOfStrikes; i++) {
			yield return StartCoroutine (Strike ());
		}
	}

	IEnumerator Strike () {
		Color color = colorRange.PickRandom ();
		float ramp = rampRange.PickRandom ();
		float intensity = intensityRange.PickRandom ();

		// MoveTowards lands exactly on the target, so these != checks end. Ramp is intensity per
		// second: going from 1 to 3 with ramp 4 takes 0.5 s. Color only lerps in the meantime and
		// may not reach the picked color.
		while (_light.intensity != intensity) {
			_light.intensity = Mathf.MoveTowards (_light.intensity, intensity, Time.deltaTime * ramp);
			_light.color = Color.Lerp (_light.color, color, Time.deltaTime * ramp);
			yield return (0);
		}

		while (_light.intensity != _originalIntensity) {
			_light.intensity = Mathf.MoveTowards (_light.intensity, _originalIntensity, Time.deltaTime * ramp);
			_light.color = Color.Lerp (_light.color, _originalColor, Time.deltaTime * ramp);
			yield return (0);
		}
	}

	void Reset () {
		_light.color = _originalColor;
		_light.intensity = _originalIntensity;
	}
}
