/*
 * Keeps its game object alive across scene loads.
 */
using UnityEngine;

public class PersistentObject : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
