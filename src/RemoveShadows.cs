/*
 * When enabled, turns off shadows, light probes and reflection probes on every renderer under this
 * object. Inactive children are included. Renderers added later are not changed.
 */
using UnityEngine;

using ShadowCastingMode = UnityEngine.Rendering.ShadowCastingMode;
using ReflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage;

public class RemoveShadows : MonoBehaviour
{
	void OnEnable()
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>(true);

		foreach (Renderer r in renderers)
		{
			r.receiveShadows = false;
			r.shadowCastingMode = ShadowCastingMode.Off;
			r.useLightProbes = false;
			r.reflectionProbeUsage = ReflectionProbeUsage.Off;
		}
	}
}
