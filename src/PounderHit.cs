/*
 * Spawns particles and plays one sound when a collision or trigger starts with an object on one of
 * the chosen layers.
 */
using UnityEngine;

public class PounderHit : MonoBehaviour
{
	public AudioSource source;
	public AudioClip sound;
	public GameObject particles;
	public LayerMask layers;

	void OnCollisionEnter(Collision col)
	{
		if (layers.HasLayer(col.gameObject.layer))
		{
			// The effect spawns at this object's position, not at the contact point.
			FXManager.PlayFX(particles, transform.position, true);
			source.PlayOneShot(sound);
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if (layers.HasLayer(col.gameObject.layer))
		{
			FXManager.PlayFX(particles, transform.position, true);
			source.PlayOneShot(sound);
		}
	}
}
