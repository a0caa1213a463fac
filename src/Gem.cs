using UnityEngine;
using PathologicalGames;

/// <summary>
/// A gem on the path: the character's entering collects it.
/// </summary>
public class Gem : MonoBehaviour
{
	public static event System.Action<int> OnGemCollect;

	public int value = 1;

	void OnTriggerEnter(Collider col)
	{
		if (col.GetComponent<Character>() != null)
		{
			if (OnGemCollect != null)
			{
				OnGemCollect(value);
			}

			FXManager.PlayGemPickUp(transform.position);

			// PropFactory spawns every gem from the pool: it goes back to it.
			PoolManager.Pools["Pool"].Despawn(transform);
		}
	}
}
