/*
 * Once the game is ready, copies the character's world position onto this object every frame.
 * Until then it stays where it is.
 */
using UnityEngine;

public class SoundListenerFollow : MonoBehaviour
{
	Transform _target;
	Transform _transform;

	void Start()
	{
		_transform = transform;
		GameManager.OnGameReady += FollowTarget;
	}

	void OnDestroy()
	{
		GameManager.OnGameReady -= FollowTarget;
	}

	void FollowTarget()
	{
		_target = GameManager.Instance.character.transform;
	}

	void Update()
	{
		if (_target != null)
		{
			_transform.position = _target.position;
		}
	}
}
