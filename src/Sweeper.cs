/*
 * When spawned, may flip the spin direction at random; the top spins opposite the arms at half
 * speed.
 */
using UnityEngine;

public class Sweeper : MonoBehaviour {

	public float speed = 0;
	public Spin armsSpin;
	public Spin topSpin;

	private void OnSpawned()
	{
		if (Random.Range(0,2) == 0)
		{
			speed *= -1;
		}
		armsSpin.speed = Vector3.forward * speed;
		topSpin.speed = Vector3.forward * (speed / 2) * -1;
	}
}
