/*
 * Applies the configured rotation, intensity and color to the target light each time this
 * component is enabled, and skips this if no light is set.
 */
#define DEBUG_LEVEL_ERROR 

using UnityEngine;

public class LightingAttributes : MonoBehaviour
{
	public Light targetlight;
	public Vector3 localRotation;
	public float intensity;
	public Color color;

	void OnEnable() 
	{
		SetAttributes();
	}

	private void SetAttributes()
	{
		if(targetlight != null)
		{
			targetlight.transform.localEulerAngles = localRotation;
			targetlight.intensity = intensity;
			targetlight.color = color;
		}
	}
}
