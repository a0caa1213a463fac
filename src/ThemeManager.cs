/*
 * Applies a character's theme. It sets the lighting by loading the scene mapped to the lighting
 * type, then sets the decorative prop set, cloud visibility and current biome. Start turns the
 * inspector arrays into the dictionaries that every lookup uses. A missing key logs a warning and
 * keeps the previous state, and the getters then return the default value. GetDecorativeProps
 * returns the prop array last loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class ThemeManager : MonoSingleton<ThemeManager>
{
    public BiomeMaterialSet[] otherMaterialSets;
    
	public LightingScenePair[] lightingSets;
	public DecorativePropSet[] propSets;

	public GameObject clouds;
	
    public BiomeType CurrentBiome { get; set; }
	public LightingType CurrentLighting {get; set;}
	public DecorativePropType CurrentPropSet { get; set; }
	
	/// <summary>
	/// Null until a prop set has been loaded.
	/// </summary>
	GameObject[] _propSetObjects;

    Dictionary<BiomeType, BiomeMaterialSet> _biomeSetDict = new Dictionary<BiomeType, BiomeMaterialSet>();
	Dictionary<LightingType, string> _lightingDict = new Dictionary<LightingType, string>();
	Dictionary<DecorativePropType, GameObject[]> _propDict = new Dictionary<DecorativePropType, GameObject[]>();
	Dictionary<DecorativePropType, DecorativePropSet> _propSetDict = new Dictionary<DecorativePropType, DecorativePropSet>();

	
	/// <summary>
	/// Dictionary.Add throws on a duplicate key, which stops the rest of Start and leaves the later
	/// dictionaries unfilled.
	/// </summary>
	void Start()
	{
		// Convert arrays to dictionaries and link them

		foreach (var pair in lightingSets)
		{
			_lightingDict.Add(pair.lighting, pair.sceneName);
		}

        foreach (var pair in otherMaterialSets)
        {
            _biomeSetDict.Add(pair.biome, pair);
        }

		foreach (var pair in propSets)
		{
			// Both prop dictionaries use the propSet key; one holds the objects and the other the
			// whole set.
			_propDict.Add(pair.propSet, pair.propObjects);
			_propSetDict.Add(pair.propSet, pair);
		}
	}

	public void LoadCharacterTheme(Unlockable character)
	{
		if (character == null)
		{
			character = CollectionManager.Instance.FirstCharacter;
		}
		
		LoadLighting(character.lighting);
		LoadPropSet(character.propSet);

		clouds.SetActive(character.showClouds);

		CurrentBiome = character.biome;
	}
	
	void LoadLighting(LightingType lighting)
	{
		string _sceneName = null;

        if (_lightingDict.TryGetValue(lighting, out _sceneName))
		{
            // LoadScene defaults to single mode and replaces the loaded scenes, while
            // CurrentLighting is set at once.
            SceneManager.LoadScene(_sceneName);

			CurrentLighting = lighting;
		}
		else
		{
			D.warn("Lighting " + lighting.ToString() + " does NOT exist!");
		}
	}

	void LoadPropSet(DecorativePropType propType)
	{
		GameObject[] _props = null;

        if (_propDict.TryGetValue(propType, out _props))
		{
			_propSetObjects = _props;
			CurrentPropSet = propType;
		}
		else
		{
			D.warn("PropSet of type " + propType.ToString() + " was not found in the prop set dictionary!");
		}
	}

	public BiomeMaterialSet GetBiomeMaterialSet(BiomeType biome)
	{
		BiomeMaterialSet _materials;

        if (_biomeSetDict.TryGetValue(biome, out _materials) == false)
		{
            D.warn("Biome of type " + biome.ToString() + " was not found in the biome set dictionary!");
		}

		return _materials;
	}

	public DecorativePropSet GetDecorationPropSet(DecorativePropType propType)
	{
		DecorativePropSet _propSet;

        if (_propSetDict.TryGetValue(propType, out _propSet) == false)
        {
            D.warn("DecorationPropSet of type " + propType.ToString() + " was not found in the decoration prop set dictionary!");
        }

		return _propSet;
	}
	
	public GameObject[] GetDecorativeProps()
	{
		// The stored array itself is returned, so changes to it also affect the dictionary entry.
		return _propSetObjects;
	}
}
