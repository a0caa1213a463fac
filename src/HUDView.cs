/*
 * In-game heads-up display for score and gems. A static Instance, assigned in Awake, gives other
 * code the most recently awoken copy. Show refreshes the labels, and score and gem events,
 * subscribed from Start to OnDestroy, keep them current.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDView : BaseView {

	public Text scoreText;
	public Text coinsText;

	private static HUDView _instance;

	public static HUDView Instance {
		get {
			return _instance;
		}
	}

	// ------ //
	// MONO 
	// ------ //	

	void Awake () {
		_instance = this;
	}

	void Start () {
		ScoreManager.OnScoreChange += UpdateScore;
		GemManager.OnGemsChange += UpdateGems;
	}

	void OnDestroy () {
		ScoreManager.OnScoreChange -= UpdateScore;
		GemManager.OnGemsChange -= UpdateGems;
	}

	// ------ //
	// BaseView 
	// ------ //

	public override void Show () {
		UpdateScore (ScoreManager.Instance.GameScore);
		UpdateGems (GemManager.Instance.Gems);

		base.Show ();
	}

	// ------ //
	// FUNCTIONS 
	// ------ //

	private void UpdateScore (int score) {
		scoreText.text = score.ToString();
	}

	private void UpdateGems (int coins) {
		coinsText.text = coins.ToString();
	}

}
