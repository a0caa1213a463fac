/*
 * Keeps the current biome and prop type, and reloads both from the theme manager every time the
 * object is enabled. Subclasses override the virtual setters to react to these values.
 */
using UnityEngine;

public class BiomeTransformable : MonoBehaviour
{
	public BiomeType CurrentBiome { get; set; }
	public DecorativePropType CurrentPropType { get; set; }

	private void OnEnable()
	{
		SetBiome(MonoSingleton<ThemeManager>.Instance.CurrentBiome);
		SetPropType(MonoSingleton<ThemeManager>.Instance.CurrentPropSet);
	}

	protected virtual void SetBiome(BiomeType biome)
	{
		CurrentBiome = biome;
	}
	protected virtual void SetPropType(DecorativePropType propType)
	{
		CurrentPropType = propType;
	}
}
