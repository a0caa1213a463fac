/*
 * Gates leaderboard score logging and display on the Authenticated check, which returns false. In
 * Awake it adds a PersistentObject component when the GameObject lacks one.
 */
using UnityEngine;

public class RankingManager : MonoSingleton<RankingManager>
{
	public string leaderboardId = "TopScore";

	void Awake()
    {
        Authenticate();

        if(GetComponent<PersistentObject>() == null)
        {
            gameObject.AddComponent<PersistentObject>();
        }
    }
	
	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void Authenticate() {

    }
	
	public bool Authenticated {
		get
		{
			return false;
		}
	}

	public void LogScore(int score)
    {
        if (Authenticated == true)
        {
        }
	}
	
	public void ShowRanking() {
        if(Authenticated == true)
        {
        }
	}
	
	void PlayerAuthenticated() {
    }

    void PlayerFailedAuthentication(string error) {
	}
}
