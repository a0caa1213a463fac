using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
	/// <summary>
	/// Waits in unscaled time, so it also runs out while the game is paused (timeScale 0).
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;

		while (Time.realtimeSinceStartup < end)
		{
			yield return null;
		}
	}
}
