using UnityEngine;

/// <summary>
/// Tracks the segment under the character and turns a drop below it into the Fall death.
/// </summary>
public class CharLifeCheck : MonoBehaviour
{
	/// <summary>
	/// How far below the last segment's Height the character may drop before it has fallen.
	/// </summary>
	public float fallMargin = 1f;

	public Segment LastKnownSegment { get; private set; }

	Character _character;
	Transform _transform;

	void Awake()
	{
		_character = GetComponent<Character>();
		_transform = transform;
	}

	/// <summary>
	/// False once the character is dead. A drop past the fall margin triggers the Fall death,
	/// which makes the character dead, so it is triggered once.
	/// </summary>
	public bool StillAlive(bool inAir)
	{
		if (!_character.Alive)
		{
			return false;
		}

		if (!inAir)
		{
			Segment segment = SegmentUnderFeet();

			if (segment != null)
			{
				LastKnownSegment = segment;
			}
		}

		if (LastKnownSegment != null && _transform.position.y < LastKnownSegment.Height - fallMargin)
		{
			CharDeath.TriggerDeath(DeathType.Fall);
			return false;
		}

		return true;
	}

	Segment SegmentUnderFeet()
	{
		// The ray starts inside the character's own colliders, which a ray does not hit.
		RaycastHit hit;

		if (Physics.Raycast(_transform.position + Vector3.up * 0.1f, Vector3.down, out hit, 1f))
		{
			return hit.collider.GetComponentInParent<Segment>();
		}

		return null;
	}
}
