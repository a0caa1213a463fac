/*
 * When spawned, picks one of two arms with equal odds, activating that arm and deactivating the
 * other.
 */
using UnityEngine;

public class Pusher : MonoBehaviour {

	public GameObject arm1;
	public GameObject arm2;

	private void OnSpawned()
	{
		PickArm();
	}

	private void PickArm()
	{
		if (Random.Range(0,2) == 0)
		{
			arm1.gameObject.SetActive(true);
			arm2.gameObject.SetActive(false);
		}
		else 
		{
			arm1.gameObject.SetActive(false);
			arm2.gameObject.SetActive(true);
		}
	}
}
