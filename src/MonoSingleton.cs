using UnityEngine;

/// <summary>
/// The one live T in the scene, found when first asked for and kept until it is destroyed.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance compares equal to null, so a scene load finds the new one.
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}

			return _instance;
		}
	}
}
