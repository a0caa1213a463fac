/*
 * Drives the end-of-run screen. On Show or OnFocus it refreshes the score, gem and top-score
 * labels from the managers, then picks one banner offer in priority order: high score, slot
 * machine, claw machine, rate prompt, ad, and otherwise a random purchase offer. Score and gem
 * events keep the labels live, and ad events drive a reward sequence that hides the buttons,
 * shoots gems while counting them on the banner, then restores the buttons. A character offer
 * stores its target and gem bonus in fields that the purchase-complete handler reads and clears,
 * so the offer must be chosen before the buy press and its callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;

public class GameOverView : BaseView {

	public Text scoreText;
	public Text coinsText;
	public Text highestScoreText;
	public GameObject highestScoreContainer;
	public GameObject toGoContainer;
	public Text toGoAmount;
	public GameOverBanner banner;
	public GemShooter gemShooter;
	public GameObject bottomButtonsContainer;
	public GameObject gemStoreButton;
	public Button rankingButton;
	public GameObject rateUsContainer;
	public float adPercentChance = 80f;
	public float slotMachinePercentChance = 80f;
	
	/// <summary>
	/// Set by ShowOtherUI when a purchase offer is picked, then read by OnBuyCharacterButtonPress
	/// and OnPurchaseComplete; reset to null once a matching purchase completes.
	/// </summary>
	private Unlockable _characterToPurchase;
	/// <summary>
	/// Extra gems granted when the purchase completes; kept at 0 for the gem multiplier offer so
	/// that no bonus is added for it.
	/// </summary>
	private int _characterPurchaseGemBonus;

	// ------ //
	// MONO 
	// ------ //

	void Start () {

		// These subscriptions last from Start to OnDestroy, so the labels also update while the
		// view is hidden.
		ScoreManager.OnScoreChange += UpdateScore;
		GemManager.OnGemsChange += UpdateGems;

		AdManager.OnAdWatchSuccess += HandleOnAdWatchSuccess;
		AdManager.OnAdCancelledOrFailed += HandleOnAdCancelledOrFailed;
	}

	void OnDestroy () {
		ScoreManager.OnScoreChange -= UpdateScore;
		GemManager.OnGemsChange -= UpdateGems;

		AdManager.OnAdWatchSuccess -= HandleOnAdWatchSuccess;
		AdManager.OnAdCancelledOrFailed -= HandleOnAdCancelledOrFailed;
	}

	// ------ //
	// UI 
	// ------ //

	// INFO

	void UpdateScore (int score) {
		scoreText.text = score.ToString();
	}

	void UpdateTopScore (int score) {
		highestScoreText.text = score.ToString();
	}

	void UpdateGems (int coins) {
		coinsText.text = coins.ToString();
		// Any gem change can reach the claw machine price, so the remaining amount is recomputed
		// here. This only hides the container once the goal is met; showing it again happens in
		// PickUIToShow.
		int coinsToGo = ClawMachineManager.Instance.CoinsToGo();
		toGoAmount.text = coinsToGo.ToString();

		if (coinsToGo <= 0) {
			ShowToGo(false, 0);
		}
	}

	public void ShowTopScore (bool show, int topScore = 0) {
		if (show) UpdateTopScore (topScore);
		highestScoreContainer.gameObject.SetActive (show);
	}

	public void ShowToGo (bool show, int amount = 0) {
		toGoContainer.SetActive(show);
		if (show) {
			toGoAmount.text = amount.ToString();
		}
	}

	// ------ //
	// BaseView 
	// ------ //

	public override void Show () {
		// Labels and banner are filled before the base class displays the view, so the view
		// appears with current values.
		UpdateUI();
		base.Show ();
	}

	public override void OnFocus () {
		UpdateUI ();
		base.OnFocus ();
	}

	public override void Hide (bool animated = true) {

		// The banner is hidden before the base hide, and PickUIToShow chooses a new one on the
		// next showing.
		banner.Hide();

		base.Hide (animated);
	}

	// ------ //
	// FUNCTIONS 
	// ------ //
	
	private void UpdateUI () {
		UpdateGems (GemManager.Instance.Gems);
		UpdateScore (ScoreManager.Instance.GameScore);
		UpdateTopScore (ScoreManager.Instance.TopScore);

		// Rankings can be opened only while the ranking service reports an authenticated user.
		rankingButton.interactable = RankingManager.Instance.Authenticated;

		PickUIToShow ();
	}

	private void PickUIToShow () {

		// The stat is cast to int because the modulo checks below work on whole game counts.
		int gamesPlayed = (int) Stats.Get (Stats.GAMES_PLAYED);

		// The first matching case wins. The high score banner is skipped on the first game ever.
		// The rate prompt appears only on every eighth game, e.g. game 8 or 16, and the ad offer
		// only on even counts, so on game 8 with rating pending the rate prompt wins over the ad.
		if (ScoreManager.Instance.GotTopScore && gamesPlayed > 1) {
			banner.ShowHighScore();
		} else if (SlotMachineManager.Instance.PlayAvailable ()) {
			banner.ShowSlotMachine ();
		} else if (ClawMachineManager.Instance.CanAffordToPlay ()) {
			banner.ShowClawMachine ();
		} else if (!Prefs.GetBool ("RateUs.Rated", false) && gamesPlayed % 8 == 0) {
			banner.ShowRateUs ();
		} else if (AdManager.IsReady && gamesPlayed % 2 == 0 ) {
			banner.ShowSlotMachineTimerAndWatchAd();
		} else {
			ShowOtherUI ();
		}

		// This runs whichever banner was chosen. For example, CoinsToGo of 40 shows the container
		// reading 40, while 0 or less hides it.
		int coinsToGo = ClawMachineManager.Instance.CoinsToGo();
		ShowToGo((coinsToGo > 0), coinsToGo);
	}

	private void ShowOtherUI () {

		CollectionManager collectionManager = CollectionManager.Instance;
		List<Unlockable> lockedCharacters = collectionManager.GetListOfLocked (UnlockRequirement.GambleOrPayToUnlock);
		Unlockable gemMultiplier = collectionManager.GemMultiplierUnlockable;
		
		List<int> gameOveroptions = new List<int>();
		
		// Options 1 and 2 each join the list on a 25 in 100 roll (the int Random.Range excludes
		// 100). Option 3 is always added, so the list is never empty and PickRandom always has a
		// choice.
		if (lockedCharacters.Count > 0 && Random.Range(0, 100) < 25)
			gameOveroptions.Add (1);

		if (!gemMultiplier.Unlocked && Random.Range(0, 100) < 25)
			gameOveroptions.Add (2);
			
		gameOveroptions.Add (3);
		
		switch (gameOveroptions.PickRandom ()) {
		case 1:
			// lockedCharacters cannot be empty here, because option 1 was only added when its
			// Count was above zero.
			_characterToPurchase = lockedCharacters.PickRandom ();
			_characterPurchaseGemBonus = collectionManager.characterPurchaseBonus;
			banner.ShowBuyCharacter (_characterToPurchase, _characterPurchaseGemBonus);
			break;
		case 2:
			_characterToPurchase = gemMultiplier;
			_characterPurchaseGemBonus = 0;
			// The multiplier's bonus is only displayed on the banner. _characterPurchaseGemBonus
			// stays 0, so OnPurchaseComplete adds no gems for this offer.
			banner.ShowBuyOnlyCharacter(_characterToPurchase, collectionManager.gemMultiplierPurchaseBonus);
			break;
		case 3:
			banner.ShowBuyGems ();
			break;
		}
	}

	// ------ //
	// EVENTS 
	// ------ //

	private void HandleOnAdWatchSuccess () {

		// The value returned by Stats.Add is used as the new running total and sent with the
		// analytics event.
		int totalAdsWatched = (int) Stats.Add (Stats.ADS_WATCHED, 1);

		string eventName = "Ad_Watched";
		Dictionary<string,object> parameters = new Dictionary<string, object>();
		parameters.Add ("Total_Ads_Wacthed", totalAdsWatched);

		Analytics.CustomEvent (eventName, parameters);

		// The reward size is read from GemManager when the ad succeeds.
		StartCoroutine( PlayRewardSequence( GemManager.Instance.adRewardAmount) );
	}

	void HandleOnAdCancelledOrFailed ()
	{
		// Restores the buttons that OnWatchAdButtonPress hid, without giving a reward; the banner
		// stays hidden.
		bottomButtonsContainer.SetActive(true);
		gemStoreButton.SetActive(true);
	}

	private IEnumerator PlayRewardSequence (int rewardAmount, float delay = 0f) {

		int gemCount = 0;

		banner.Hide();
		bottomButtonsContainer.SetActive(false);
		gemStoreButton.gameObject.SetActive(false);

		yield return new WaitForSeconds(delay);
		banner.ShowAdRewards ();

		// Cleared so that the counter starts blank until the first gem is shot.
		banner.adRewardsGemAmountText.text = string.Empty;

		// Pre-increments the captured local count, so after three shots the label reads +3.
		System.Action UdpateGemsText = delegate () {
			banner.adRewardsGemAmountText.text = "+" + (++gemCount).ToString();
		};

		// The handler is attached only while ShootGems runs and is removed right after, so gem
		// shots outside this sequence leave the label alone.
		GemShooter.OnGemShot += UdpateGemsText;

		yield return StartCoroutine( gemShooter.ShootGems( rewardAmount ));

		GemShooter.OnGemShot -= UdpateGemsText;

		bottomButtonsContainer.SetActive(true);
		gemStoreButton.SetActive(true);

		// If the new balance now covers the claw machine, its banner is shown after the reward.
		if (ClawMachineManager.Instance.CanAffordToPlay()) {
			banner.ShowClawMachine ();
		}

		Prefs.SaveAll();
	}

	// ------ //
	// BUTTONS 
	// ------ //

	public void OnWatchAdButtonPress () {
		// The buttons and banner are hidden at once; either the ad success handler or the
		// cancel/fail handler brings the buttons back.
		AdManager.Show ();

		gemStoreButton.SetActive(false);
		bottomButtonsContainer.SetActive(false);
		banner.Hide();
	}

	public void OnPlayAgainButtonPress () {
		Hide();
		
		GameManager.Instance.PrepareGame ();
	}

	public void OnClawMachineButtonPress () {
		UIManager.OpenView (typeof (ClawMachineView));
	}

	public void OnSlotMachineButtonPress () {
		UIManager.OpenView (typeof (SlotMachineView));
	}

	public void OnRankingsButtonPress () {
		RankingManager.Instance.ShowRanking ();
	}

	public void OnCollectionButtonPress () {
		UIManager.OpenView (typeof (CollectionView));
	}

	public void OnShareTopScoreButtonPress () {
		string message = "Just got this top score on Cliffy Run! Show me what you got! www.onelink.to/cliffyrun";
		ShareManager.Instance.ShareImage (ScreenshotCamera.Instance.screenshot, message);
	}

	public void OnGemStoreButtonPress() {
		UIManager.OpenView (typeof (GemStoreView));
	}

	// PURCHASE

	public void OnBuyCharacterButtonPress () {
		if (IAPManager.Instance.CanMakePurchases()) {

			IAPManager.Instance.Purchase(_characterToPurchase.IAPid);

			// Removing the handler before adding it keeps a single subscription even after
			// repeated presses.
			IAPManager.OnPurchaseComplete -= OnPurchaseComplete;
			IAPManager.OnPurchaseComplete += OnPurchaseComplete;
		} else {
			AlertView.ShowMessage ("Purchases\nare not available\nat this time.");
		}

	}

	void OnPurchaseComplete (string productID, bool restored) {
		// Restored purchases and other products are ignored, and the handler stays subscribed
		// until the matching purchase arrives.
		if (!restored && _characterToPurchase != null && _characterToPurchase.IAPid == productID) {
			IAPManager.OnPurchaseComplete -= OnPurchaseComplete;

			if (_characterPurchaseGemBonus > 0) {
				GemManager.Instance.AddGems(_characterPurchaseGemBonus);
			}

			// Cleared so that a later callback for the same product changes nothing.
			_characterToPurchase = null;
			_characterPurchaseGemBonus = 0;
		}
	}

	// SPECIAL BUTTONS 

	public void OnRateUsButtonPress () {
		Application.OpenURL("http://play.google.com/store/apps/details?id=com.bratavo.cliffyrun");
		// This flag stops PickUIToShow from offering the rate prompt again.
		Prefs.Set("RateUs.Rated", true);
		Prefs.SaveAll();

		// UpdateUI is invoked by name after a quarter second, so that a different banner is chosen
		// now that the flag is set.
		Invoke ("UpdateUI", 0.25f);
	}

	public void OnStopRateUsButtonPress () {
		AlertView.ShowMessage ("We will no bug you again.\nThanks for playing! :)");
		// Sets the same flag as rating does, without opening the store page.
		Prefs.Set("RateUs.Rated", true);
		Prefs.SaveAll();
	}


}
