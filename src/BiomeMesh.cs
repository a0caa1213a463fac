/*
 * Replaces this object's mesh and materials with those of the log variant from the theme manager's
 * decoration prop set, copying the prefab's shared mesh and shared materials. The work is done
 * only when the prop type actually changes and the set has a log prefab. The new type is then
 * recorded through the base setter in every case.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class BiomeMesh : BiomeTransformable 
{
	MeshFilter _meshFilter;
	MeshRenderer _meshRenderer;

	void Awake()
	{
		_meshFilter = GetComponent<MeshFilter>();
		_meshRenderer = GetComponent<MeshRenderer>();
	}

	protected override void SetPropType (DecorativePropType propType)
	{
		if (propType != CurrentPropType)
		{
			GameObject logPrefab = MonoSingleton<ThemeManager>.Instance.GetDecorationPropSet(propType).logVariant;

			if (logPrefab != null)
			{
				MeshRenderer prefabMeshRenderer = logPrefab.GetComponent<MeshRenderer>();
				MeshFilter prefabMeshFilter = logPrefab.GetComponent<MeshFilter>();
				_meshFilter.mesh = prefabMeshFilter.sharedMesh;
				_meshRenderer.materials = prefabMeshRenderer.sharedMaterials;
			}
		}

		base.SetPropType(propType);
	}
}
