/*
 * Sprays gems out of a pool and credits each one to the player. ShootGems fires one gem per
 * shootInterval until amount runs out, then waits collectionTime. Each Shoot spawns a pooled gem
 * and gives it a random sideways tilt, speed and spin. It then schedules the gem's despawn, adds
 * one gem to GemManager and raises OnGemShot.
 */
using System.Collections;
using PathologicalGames;
using UnityEngine;

public class GemShooter : MonoBehaviour
{
	public static event System.Action OnGemShot;

	public GameObject gemPrefab;

	public float angleVariation = 20f;
	public float shootInterval = 0.01f;
	public float collectionTime = 2f;
	public float minShootForce = 5f;
	public float maxShootForce = 7f;
	public float minAngularRotation;
	public float maxAngularRotation = 20f;

	Transform _transform;
	GameObject _gameObject;

	void Start()
	{
		_transform = transform;
		_gameObject = gameObject;
	}

	public IEnumerator ShootGems(int amount)
	{
		// An amount of zero or less shoots nothing but still waits collectionTime.
		while (amount > 0)
		{
			Shoot();
			yield return new WaitForSeconds(shootInterval);

			amount--;
		}

		yield return new WaitForSeconds(collectionTime);
	}

	void Shoot()
	{
		float xForceAngle = UnityEngine.Random.Range(-angleVariation / 2f, angleVariation / 2f);
		Vector3 direction = _transform.forward;
		// Adding tan(angle) to x tilts the direction by that angle when forward points along z.
		// For example, 10 degrees adds about 0.176.
		direction.x += Mathf.Tan(xForceAngle * Mathf.Deg2Rad);

		GameObject gem = _gameObject.AddChild(gemPrefab, false, "Pool");
		Rigidbody gemBody = gem.GetComponent<Rigidbody>();
		// Clears any velocity the pooled instance carries, so each shot starts from rest.
		gemBody.velocity = Vector3.zero;

		float magnitude = UnityEngine.Random.Range(minShootForce, maxShootForce);
		gemBody.angularVelocity = new Vector3(UnityEngine.Random.Range(minAngularRotation, maxAngularRotation),
		                                        UnityEngine.Random.Range(minAngularRotation, maxAngularRotation),
		                                        UnityEngine.Random.Range(minAngularRotation, maxAngularRotation));
		// VelocityChange ignores mass, so the gem leaves at the chosen speed, between
		// minShootForce and maxShootForce.
		gemBody.AddForce(direction.normalized * magnitude, ForceMode.VelocityChange);

		if (PoolManager.Pools["Pool"].IsSpawned(gem.transform))
		{
			PoolManager.Pools["Pool"].Despawn(gem.transform, collectionTime);
		}

		// The gem is credited when it is shot, not when it is picked up.
		GemManager.Instance.AddGems(1);

		if (OnGemShot != null)
		{
			OnGemShot();
		}
	}
}
