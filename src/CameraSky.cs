/*
 * Reparents this object under a main-camera child named "Sky", destroying that child's previous
 * contents first, then calls Reset on its transform.
 */
using UnityEngine;

public class CameraSky : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Camera cam = Camera.main;

		if (cam != null)
		{
			foreach (Transform t in cam.transform)
			{
				if (t.name == "Sky")
				{
					foreach (Transform child in t)
					{
						Destroy(child.gameObject);
					}

					transform.parent = t;
					transform.Reset();
				}
			}
		}
	}
}
