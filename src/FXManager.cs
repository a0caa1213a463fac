/*
 * Spawns effect prefabs, either as children of a given object or at a world position under
 * fxParent. It then starts the effect's first particle system if that system does not play on
 * awake. When selfDestroy is set, the object is removed after that system's duration. The static
 * helpers read their prefabs from the singleton Instance.
 */
using UnityEngine;

public class FXManager : MonoSingleton<FXManager>
{
	public GameObject fxParent;
    public GameObject crushFX;
	public GameObject drownFX;
	public GameObject newCharacterFX;
	public GameObject gemPickUpFX;
	
	
	public static void PlayPlayerCrush(Vector3 position)
	{
		PlayFX(Instance.crushFX, position, true);
	}
	
	public static void PlayPlayerDrown(Vector3 position)
	{
		PlayFX(Instance.drownFX, position, true);
	}
	
	public static void PlayNewCharacter(GameObject parent)
	{
		PlayFX(Instance.newCharacterFX, parent, true);
	}

	public static void PlayGemPickUp(Vector3 position)
	{
		PlayFX(Instance.gemPickUpFX, position, true);
	}
	
	public static void PlayFX(GameObject fx, GameObject parent, bool selfDestroy = false)
	{
		InstantiateAndPlayFX(fx, parent, Vector3.zero, selfDestroy);
	}
	
	public static void PlayFX(GameObject fx, Vector3 worldPosition, bool selfDestroy = false)
	{
		InstantiateAndPlayFX(fx, null, worldPosition, selfDestroy);
	}
	
	private static void InstantiateAndPlayFX(GameObject fx, GameObject parent, Vector3 worldPosition, bool selfDestroy)
	{
		// A missing prefab is ignored, so an unassigned effect field plays nothing.
		if(fx == null)
			return;
		
		GameObject fxObject = null;
		if(parent != null)
		{
			// The parented path gets Vector3.zero from PlayFX, so the world position plays no part
			// here.
			fxObject = parent.AddChild(fx.gameObject, true, null);
		}
		else
		{

			fxObject = Instantiate(fx, worldPosition, Quaternion.identity);
			// Unparented effects need fxParent assigned on the instance.
			fxObject.transform.parent = Instance.fxParent.transform;
		}


	
		ParticleSystem[] particleArray = fxObject.GetComponentsInChildren<ParticleSystem>(true);
		if(particleArray.Length > 0)
		{
			// Inactive children are included, and only the first system found decides whether Play
			// is called and how long the object lives.
			ParticleSystem particles = particleArray[0];
			if(particles != null)
			{
				if(!particles.playOnAwake)
				{
					particles.Play(true);
				}
				
				if(selfDestroy)
				{
					Destroy(fxObject, particles.duration);
				}
			}
		}
	}
}
