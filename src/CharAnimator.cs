/*
 * Drives the character's Animator with run and jump triggers and freezes playback while the
 * tutorial is paused. It also reacts to the death event by death type. A fall plays the jump
 * trigger and a drown stops the Animator. A crush disables the Animator and squashes the
 * transform's vertical scale toward 0.05 over several frames.
 */
using UnityEngine;
using System.Collections;

public class CharAnimator : MonoBehaviour {

	Animator _animator;
	Transform _transform;

	float _orignalSpeed;

	int runId = Animator.StringToHash("Run");
	int jumpId = Animator.StringToHash("Jump");

	void Start()
	{
		_transform = transform;
		_animator = GetComponentInChildren<Animator>();
		
		CharDeath.OnDeath += HandleDeath;
		TutorialManager.OnTutorialPause += HandleOnTutorialPause;

		_animator.applyRootMotion = false;
		// Stored so that unpausing the tutorial restores the speed the Animator started with.
		_orignalSpeed = _animator.speed;
	}

	void OnDestroy()
	{
		CharDeath.OnDeath -= HandleDeath;
		TutorialManager.OnTutorialPause -= HandleOnTutorialPause;
	}

	void HandleOnTutorialPause (bool paused)
	{
		if (paused)
		{
			_animator.speed = 0;
		}
		else
		{
			_animator.speed = _orignalSpeed;
		}
	}

	public void HandleDeath(DeathType type)
	{
		switch (type)
		{
		case DeathType.Fall:
			PlayJump();
			break;
		case DeathType.Crush:
			StartCoroutine(PlayCrush());
			break;
		case DeathType.Drown:
			_animator.Stop();
			break;
		}
	}

	public void PlayRun()
	{
		SetTrigger(runId);
	}

	public void PlayJump()
	{
		SetTrigger(jumpId);
	}
	
	IEnumerator PlayCrush()
	{
		_animator.enabled = false;

		float speed = 20f;

		Vector3 scale = _transform.localScale;
		// The loop ends once y is at or below 0.05. Each frame SmoothStep uses t = 20 * deltaTime;
		// at 60 fps t is about 0.33, which closes roughly a quarter of the remaining gap.
		while (_transform.localScale.y > 0.05f)
		{
			scale.y = Mathf.SmoothStep(scale.y, 0.05f, Time.deltaTime * speed);
			_transform.localScale = scale;
			yield return null;
		}
	}

	void SetTrigger (int triggerId)
	{
		_animator.SetTrigger(triggerId);
	}
}
