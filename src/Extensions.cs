using System;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Extension methods the game's scripts share.
/// </summary>
public static class Extensions
{
	public static TransformCopy Copy(this Transform transform)
	{
		TransformCopy copy = new TransformCopy();
		copy.localPosition = transform.localPosition;
		copy.localRotation = transform.localRotation;
		copy.localScale = transform.localScale;
		return copy;
	}

	public static void SetFromCopy(this Transform transform, TransformCopy copy)
	{
		transform.localPosition = copy.localPosition;
		transform.localRotation = copy.localRotation;
		transform.localScale = copy.localScale;
	}

	/// <summary>
	/// Puts the transform on its parent's origin, unrotated and unscaled.
	/// </summary>
	public static void Reset(this Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	/// <summary>
	/// A random item of a list or an array, or default (null) when it is empty.
	/// </summary>
	public static T PickRandom<T>(this IList<T> list)
	{
		return list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)] : default(T);
	}

	/// <summary>
	/// The views keyed by their type.
	/// </summary>
	public static Dictionary<Type, BaseView> ToDictionary(this List<BaseView> views)
	{
		Dictionary<Type, BaseView> dictionary = new Dictionary<Type, BaseView>();

		foreach (BaseView view in views)
		{
			dictionary[view.GetType()] = view;
		}

		return dictionary;
	}

	/// <summary>
	/// A copy of prefab under parent with a reset local transform: spawned from the pool named
	/// poolName, or instantiated when poolName is null. With useParentLayer the copy's whole
	/// hierarchy takes the parent's layer.
	/// </summary>
	public static GameObject AddChild(this GameObject parent, GameObject prefab, bool useParentLayer = true, string poolName = null)
	{
		Transform child;

		if (poolName != null)
		{
			child = PoolManager.Pools[poolName].Spawn(prefab.transform, parent.transform);
		}
		else
		{
			child = UnityEngine.Object.Instantiate(prefab).transform;
			child.parent = parent.transform;
		}

		child.Reset();

		if (useParentLayer)
		{
			foreach (Transform t in child.GetComponentsInChildren<Transform>(true))
			{
				t.gameObject.layer = parent.layer;
			}
		}

		return child.gameObject;
	}

	public static bool HasLayer(this LayerMask mask, int layer)
	{
		return (mask.value & (1 << layer)) != 0;
	}
}
