using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The views as the example shows them: tutorial, pause, settings, store, purchases, collection, codes, ads, rate us.</summary>
public class ViewTests : GameTest
{
	static string Text(string name) { return Array.Find(UnityEngine.Object.FindObjectsOfType<Text>(), t => t.name == name)?.text; }

	/// <summary>The game-over view after the given number of games (a fresh install: no top score, no free spin yet).</summary>
	GameOverView GameOver(int gamesPlayed)
	{
		Stats.Add(Stats.GAMES_PLAYED, gamesPlayed - Stats.Get(Stats.GAMES_PLAYED));
		UIManager.OpenView(typeof(GameOverView));
		Run("wait 0.1");
		return Find<GameOverView>();
	}

	[Fact]
	public void TutorialShowsEachMessageWithTheTapIconAndCompletesIntoTheHUD()
	{
		Launch(tutorial: true);
		var tapIcon = Find<TutorialView>().tapIcon;
		Run("wait 1");
		Assert.True(tapIcon.activeSelf);
		Run("tap", "wait 0.5");
		Assert.Null(Text("Speech"));
		Assert.False(tapIcon.activeSelf);
		Run("wait 3.5");
		Assert.Equal("Tap to jump over the log!", Text("Speech"));
		Assert.True(tapIcon.activeSelf);
		Run("tap", "wait 3", "tap", "wait 3", "tap", "wait 1", "tap", "wait 0.5");
		Assert.True(ViewOpen<HUDView>());
		Assert.False(ViewOpen<TutorialView>());
	}

	[Fact]
	public void PauseCountsDownAndResumes()
	{
		Launch();
		Run("pause", "resume");
		Assert.False(ViewOpen<PauseView>());
		Run("click StartButton", "wait 1");
		Assert.True(GameManager.Instance.GameRunning && Time.timeScale == 1f);
		Run("pause");
		Assert.True(ViewOpen<PauseView>() && ViewOpen<HUDView>());
		Assert.Equal(0f, Time.timeScale);
		Run("click PlayButton", "wait 0.3");
		Assert.Equal("3", Text("Countdown"));
		Run("wait 1");
		Assert.Equal("2", Text("Countdown"));
		Run("wait 2.1");
		Assert.False(ViewOpen<PauseView>());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SettingsSwitchesShowAndKeepTheirStates()
	{
		Launch();
		Run("click SettingsButton", "click MuteButton", "click RemindersButton");
		Assert.True(SoundManager.Instance.Muted);
		Assert.False(NotificationManager.notificationsEnabled);
		Assert.Contains("Query Inventory Succeeded", Printed(() => Run("click RestorePurchasesButton")));
		Run("click CreditsButton");
		Assert.True(ViewOpen<CreditsView>());
		Run("click BackButton", "quit");
		Launch();
		Run("click SettingsButton");
		var settings = Find<SettingsView>();
		Assert.False(settings.muteSwitch.State);
		Assert.False(settings.remindersSwitch.State);
		Assert.False(settings.tutorialSwitch.State);
		Run("click TutorialButton", "click BackButton");
		Assert.True(ViewOpen<TutorialView>());
	}

	[Fact]
	public void GemStoreShowsThreePacksAndAnswersUnpaidWithAnAlert()
	{
		Launch();
		GameOver(1);
		Run("click GemStoreButton");
		Assert.Equal("2000", Text("Pack2Quantity"));
		Assert.Equal(2.99f.ToString("C2"), Text("Pack2Price"));
		Run("click BuyPack1Button");
		Assert.True(ViewOpen<AlertView>() && ViewOpen<GemStoreView>());
		Assert.StartsWith("Purchase could not be made", Text("Message"));
		Run("click OkButton");
		Assert.False(ViewOpen<AlertView>());
		Prime31.BillingStandIn.PurchasesSucceed = true;
		Run("click BuyPack3Button");
		Assert.Equal(5000, GemManager.Instance.Gems);
		Assert.Equal("5000", Text("Balance"));
		IAPManager.Instance.RestorePurchases();
		Assert.Equal(5000, GemManager.Instance.Gems);
	}

	[Fact]
	public void BannerOfferBuysACharacterWithItsBonus()
	{
		Launch();
		var banner = GameOver(1).banner;
		Func<string> offer = () =>
		{
			for (int i = 0; i < 100 && !(banner.buyCharacterPanel.activeSelf && banner.clawMachineHint.activeSelf); i++)
				UIManager.OpenView(typeof(GameOverView));
			return Text("CharacterName");
		};
		string name = offer();
		Prime31.BillingStandIn.PurchasesSucceed = true;
		Run("click BuyCharacterButton", "wait 0.1");
		Assert.Equal("New character!", Text("Title"));
		Assert.Equal(name, Text("Name"));
		Assert.Equal(CollectionManager.Instance.characterPurchaseBonus, GemManager.Instance.Gems);
		Launch();
		Assert.True(CollectionManager.Instance.GetAllUnlockables().Find(u => u.name == name).Unlocked);
		Assert.False(ViewOpen<CharacterUnlockView>());
		Prime31.BillingStandIn.PurchasesSucceed = false;
		banner = GameOver(1).banner;
		offer();
		Run("click BuyCharacterButton");
		Assert.StartsWith("Purchase could not be made", Text("Message"));
	}

	[Fact]
	public void CollectionSelectsTheRandomEntryAndLeadsLockedOnesToTheirWayOfUnlocking()
	{
		Launch();
		GameOver(1);
		Run("click CollectionButton");
		Assert.Equal("Selected", Text("SelectButtonText"));
		Assert.Null(Text("RareTitle"));
		Run("click NextButton");
		Assert.Equal("Random", Text("Name"));
		Run("click SelectButton");
		Assert.True(ViewOpen<PreGameView>() && !ViewOpen<CollectionView>());
		Assert.Equal("random", CollectionManager.Instance.CurrentCharUnlockable.id);
		Assert.True(GameManager.Instance.currentCharUnlockable.isPlayable && GameManager.Instance.currentCharUnlockable.id != "random");
		GameOver(1);
		Run("click CollectionButton", "click PreviousButton", "click PreviousButton", "click PreviousButton");
		Assert.Equal("Disco Bear", Text("Name"));
		Assert.Equal("Rare!", Text("RareTitle"));
		Run("click NextButton");
		Assert.Equal("Gem Multiplier", Text("Name"));
		Run("click SelectButton");
		Assert.Equal("Get Gems <color=teal>3x</color> faster!\nBonus <color=magenta>1000</color> gems!", Text("Description"));
		Prime31.BillingStandIn.PurchasesSucceed = true;
		Run("click BuyButton", "wait 0.1");
		Assert.True(ViewOpen<CharacterUnlockView>());
		Assert.True(CollectionManager.Instance.GemMultiplierUnlockable.Unlocked);
		Assert.Equal(1000, GemManager.Instance.Gems);
	}

	[Fact]
	public void LikeUsCodeUnlocksItsCharacterAndAWrongOneOffersThePage()
	{
		Launch();
		GameOver(1);
		Run("click CollectionButton", "click NextButton", "click NextButton", "click NextButton", "click NextButton");
		Assert.Equal("Like us", Text("SelectButtonText"));
		Run("click SelectButton");
		Assert.Equal("RedeemButton is not interactable", Run("click RedeemButton"));
		Run("type nope", "click RedeemButton");
		Assert.Equal("Let's Party!", Text("AlertButtonText"));
		Assert.Contains("OpenURL: https://www.facebook.com/", Printed(() => Run("click AlertButton")));
		Run("type partylike1999", "click RedeemButton", "wait 0.1");
		Assert.Equal("Owl", Text("Name"));
		Assert.True(CollectionManager.Instance.UnlockableWithId("owl").Unlocked);
	}

	[Fact]
	public void WatchingAnAdShootsAndCountsTheRewardGems()
	{
		Launch();
		GameOver(2);
		Run("click WatchAdButton", "wait 3");
		int reward = GemManager.Instance.adRewardAmount;
		Assert.Equal("+" + reward, Text("AdRewardGems"));
		Assert.Equal(reward, GemManager.Instance.Gems);
		Assert.Contains("<PlayAgainButton>", Run("look"));
	}

	[Fact]
	public void RateUsAsksOnTheEighthGameOverOpensTheStoreAndStopsAsking()
	{
		Launch();
		var over = GameOver(8);
		Assert.True(over.banner.rateUsPanel.activeSelf);
		Assert.Contains("OpenURL: http://play.google.com/store/apps/details?id=", Printed(() => Run("click RateUsButton")));
		Run("wait 0.5");
		Assert.False(over.banner.rateUsPanel.activeSelf);
		Assert.True(Prefs.GetBool("RateUs.Rated", false));
	}

	[Fact]
	public void StackingViewKeepsTheOneBeneathAndReopeningClosesBackToIt()
	{
		Launch();
		Run("click SettingsButton", "click CreditsButton");
		AlertView.ShowMessage("hi");
		Assert.True(ViewOpen<AlertView>() && ViewOpen<CreditsView>());
		UIManager.OpenView(typeof(SettingsView));
		Assert.True(ViewOpen<SettingsView>());
		Assert.False(ViewOpen<AlertView>() || ViewOpen<CreditsView>());
		UIManager.OpenView(typeof(CreditsView), 0.5f);
		Assert.IsType<CreditsView>(UIManager.CurrentView());
		Run("wait 0.4");
		Assert.False(ViewOpen<CreditsView>());
		Run("wait 0.2");
		Assert.True(ViewOpen<CreditsView>());
	}
}
