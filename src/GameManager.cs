using UnityEngine;
using System;

public class GameManager : MonoSingleton<GameManager> 
{
	// variables for holding which character the player is using
	[HideInInspector]
	public Character character;
	[HideInInspector]
	public Unlockable currentCharUnlockable;

	public bool GameRunning { // running = alive
		get { 
			return (character != null) ? character.Alive : false;
		}
	}

	public bool GameReady { get; private set; }

	// Game state events
	/// This event can be used as an indicator for when the game is loaded and the player can play
	public static event Action OnGameReady;
	public static event Action OnGameStart;
	public static event Action OnGameEnd;
	
	
	void Awake()
	{
		Application.targetFrameRate = 60;
	}
	
	// Use this for initialization
	void Start ()
	{
		// subscribe the the object's death event so that we know when the player should lose
		CharDeath.OnDeath += GameEnded;

        Persistence.OnLoadingDone += GameLoaded;

        Gem.OnGemCollect += HandleCoinCollection;

		GameReady = false;
	}

    void OnDestroy()
    {
        // unsubscribe when destroyed
        CharDeath.OnDeath -= GameEnded;

        Persistence.OnLoadingDone -= GameLoaded;

        Gem.OnGemCollect -= HandleCoinCollection;
    }

    void GameLoaded()
    {
        // game is now ready
		PrepareGame();
    }
	
	public void PrepareGame()
	{
		// open the game ready view if theres no tutorial
		if(TutorialManager.Instance.TutorialOn)
		{
			UIManager.OpenView(typeof(TutorialView), 0);
		}
		else
		{
			UIManager.OpenView(typeof(PreGameView), 0);			
		}

		// if theres a character from last game, destroy it
		if(character != null)
			Destroy(character.gameObject);
		
		// spawn the selected character
		// if random then select one from the pool

		currentCharUnlockable = CollectionManager.Instance.CurrentCharUnlockable;

		if(currentCharUnlockable.id == CollectionManager.Instance.RandomUnlockable.id)
		{
			currentCharUnlockable = CollectionManager.Instance.UnlockedList.FindAll(u => u.isPlayable && u.id != CollectionManager.Instance.RandomUnlockable.id).PickRandom<Unlockable>();
		}

		character = PlayerSpawnManager.Instance.SpawnPlayer(currentCharUnlockable);
		
		// reset the score
		ScoreManager.Instance.ResetGameScore();
	
		// request a random level
		LevelBuilder.Instance.StartNewLevel(currentCharUnlockable);


		if(TutorialManager.Instance.TutorialOn)
		{
			TutorialManager.Instance.StartTutorial();
		}

		GameReady = true;

		if (OnGameReady != null)
		{
			OnGameReady();
		}
	}
	
	public void BeginRun()
	{
		if (OnGameStart != null)
		{
			OnGameStart();
		}

		character.BeginRun();
	}
	
	void GameEnded(DeathType type)
    {
	    GameReady = false;

	    if (OnGameEnd != null)
	    {
	        OnGameEnd();
	    }

	    Stats.Add(Stats.GAMES_PLAYED, 1);

		StartCoroutine(LevelBuilder.Instance.CollapseAll(.5f));
		
		Invoke("ShowGameOverScreen", 1.15f);
	}
	
	void OnApplicationPause(bool paused)
	{
		// pause the game if the player decides to exit the app
		if(paused && character != null && character.Alive && !TutorialManager.Instance.TutorialOn)
		{
			PauseGame(true);
		}
	}
	
	public void PauseGame(bool pause)
	{
		if(pause)
		{
			UIManager.OpenView(typeof(PauseView), 0);
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
	}
	
	private void ShowGameOverScreen()
	{
		UIManager.OpenView(typeof(GameOverView), 0);

		Prefs.SaveAll();

		GC.Collect();
	}

    private void HandleCoinCollection(int value)
    {
        GemManager.Instance.AddGems(value);
    }
	
}
