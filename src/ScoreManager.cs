/*
 * Tracks the current game score and the best score, and persists the best score through
 * Persistence. GameManager's ready event zeroes the game score and copies the top score into
 * PreviousTopScore. Its end event promotes the game score to top score when it is strictly higher,
 * then logs the score with RankingManager. OnScoreChange and OnTopScoreChange report each change.
 */
using System;

public class ScoreManager : MonoSingleton<ScoreManager>, IPersistable
{
    private const string KEY_TOP_SCORE = "Score.TopScore";

    public static event Action<int> OnScoreChange;
    public static event Action<int> OnTopScoreChange;

    public int GameScore { get; private set; }
    public int TopScore { get; private set; }
    public bool GotTopScore { get; private set; }
    public int PreviousTopScore { get; private set; }

    void Start()
    {
        Persistence.Register(this, Persistence.Priority.Normal);

        GameManager.OnGameReady += ResetGameScore;
        GameManager.OnGameEnd += RecordScore;
    }

    /// <summary>
    /// Unsubscribing from the static GameManager events stops them from calling into a destroyed
    /// instance.
    /// </summary>
    void OnDestroy()
    {
        GameManager.OnGameReady -= ResetGameScore;
        GameManager.OnGameEnd -= RecordScore;
    }

    public void Save()
    {
        Prefs.Set(KEY_TOP_SCORE, TopScore);
    }

    public void Load()
    {
        TopScore = (int)Prefs.Get(KEY_TOP_SCORE, 0);
    }

    public void SetScore(int score)
    {
        SetGameScore(score);
    }

    public void ResetGameScore()
    {
        GotTopScore = false;
        PreviousTopScore = TopScore;

        SetGameScore(0);
    }

    private void SetGameScore(int score)
    {
        GameScore = score;

        if (OnScoreChange != null)
        {
            OnScoreChange(GameScore);
        }
    }

    private void RecordScore()
    {
        // Equal scores do not count: with TopScore at 50, a game score of 50 leaves GotTopScore
        // false.
        if (GameScore > TopScore)
        {
            PreviousTopScore = TopScore;
            TopScore = GameScore;
            GotTopScore = true;

            if (OnTopScoreChange != null)
            {
                OnTopScoreChange(TopScore);
            }
        }

        RankingManager.Instance.LogScore(GameScore);
    }
}
