using System.Collections;
using UnityEngine;

/// <summary>
/// Drops a segment away, then removes it from the level.
/// </summary>
public class Collapse : MonoBehaviour
{
	public float fallTime = 1f;
	public float fallAcceleration = 30f;

	public void BeginCollapse(Segment segment)
	{
		StartCoroutine(Fall(segment));
	}

	IEnumerator Fall(Segment segment)
	{
		float speed = 0f;
		float time = 0f;

		while (time < fallTime)
		{
			speed += fallAcceleration * Time.deltaTime;
			transform.Translate(Vector3.down * speed * Time.deltaTime, Space.World);
			time += Time.deltaTime;
			yield return null;
		}

		MonoSingleton<LevelBuilder>.Instance.RemoveSegment(segment);
	}
}
