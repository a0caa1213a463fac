/*
 * Static hub that broadcasts a death and its type to every subscribed listener.
 */
using UnityEngine;

public class CharDeath : MonoBehaviour {
	
	public static event System.Action<DeathType> OnDeath;
	public static void TriggerDeath (DeathType type)
	{
		if (OnDeath != null)
		{
			OnDeath(type);
		}
	}
}
