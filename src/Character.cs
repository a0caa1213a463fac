using UnityEngine;

/// <summary>
/// The player's root: starts the run, keeps whether the character is alive, turns the run
/// distance into the score, and gives the character's actions their animations, sounds and
/// effects.
/// </summary>
public class Character : MonoBehaviour
{
	/// <summary>
	/// The speech bubble's target.
	/// </summary>
	public GameObject aboveHead;

	/// <summary>
	/// True from BeginRun until the character's death: a character waiting for its run is not running.
	/// </summary>
	public bool Alive { get; private set; }

	void Awake()
	{
		CharDeath.OnDeath += HandleDeath;
		CharController.OnNewDistance += HandleNewDistance;
		CharController.OnJump += HandleJump;
		CharController.OnTurn += HandleTurn;
	}

	void OnDestroy()
	{
		CharDeath.OnDeath -= HandleDeath;
		CharController.OnNewDistance -= HandleNewDistance;
		CharController.OnJump -= HandleJump;
		CharController.OnTurn -= HandleTurn;
	}

	public void BeginRun()
	{
		Alive = true;
		GetComponent<CharController>().StartRunning();
		GetComponentInChildren<CharAnimator>().PlayRun();
		MonoSingleton<SoundManager>.Instance.PlayStartSound();
	}

	void HandleNewDistance(int distance)
	{
		MonoSingleton<ScoreManager>.Instance.SetScore(distance);
	}

	void HandleJump()
	{
		GetComponentInChildren<CharAnimator>().PlayJump();
		MonoSingleton<SoundManager>.Instance.PlayCharJump();
	}

	void HandleTurn(TurnDirection direction)
	{
		if (direction == TurnDirection.Left)
		{
			MonoSingleton<SoundManager>.Instance.PlayCharTurnLeft();
		}
		else
		{
			MonoSingleton<SoundManager>.Instance.PlayCharTurnRight();
		}
	}

	/// <summary>
	/// A fall's sounds come from CharController's fall sequence; crush and drown get theirs here.
	/// </summary>
	void HandleDeath(DeathType type)
	{
		Alive = false;

		switch (type)
		{
		case DeathType.Crush:
			MonoSingleton<SoundManager>.Instance.PlayCharCrush();
			FXManager.PlayPlayerCrush(transform.position);
			break;
		case DeathType.Drown:
			MonoSingleton<SoundManager>.Instance.PlayCharDrown();
			FXManager.PlayPlayerDrown(transform.position);
			break;
		}
	}
}
