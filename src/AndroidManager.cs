/*
 * Turns off multisample anti-aliasing for the whole game when this singleton wakes.
 */
using UnityEngine;

public class AndroidManager : MonoSingleton<AndroidManager> {
	
	void Awake() 
	{
		QualitySettings.antiAliasing = 0;
	}
}
