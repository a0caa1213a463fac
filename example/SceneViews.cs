// The main scene's views: UIManager with every view, their texts, buttons (each wired to what the scene calls),
// animations and parts, and the overlay with the speech bubble.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildViews(Transform managers, ClawMachine clawMachine)
	{
		var root = Kept("UI", typeof(Canvas));
		var ui = root.gameObject.AddComponent<UIManager>();
		var overlayManager = root.gameObject.AddComponent<OverlayManager>();
		var views = new List<BaseView>();
		Set(ui, "_views", views);
		UnityAction back = ui.CloseTopView;
		var gem = Prefab("ShotGem", typeof(Rigidbody), typeof(MeshFilter), typeof(MeshRenderer));

		T View<T>(bool stacks = false) where T : BaseView
		{
			var view = Add<T>(typeof(T).Name, root);
			view.stacksWithOthers = stacks;
			views.Add(view);
			return view;
		}
		GameObject Panel(Transform parent, string name, string text = null)
		{
			var panel = Obj(name, parent);
			if (text != null) Label(panel.transform, name.Replace("Panel", "") + "Title", text);
			return panel;
		}
		CanvasFade Fade(Transform parent)
		{
			var fade = Add<CanvasFade>("Fade", parent);
			fade.gameObject.AddComponent<Image>().color = Color.black;
			fade.targetGroup = fade.gameObject.AddComponent<CanvasGroup>();
			return fade;
		}
		void Blink(GameObject go)
		{
			var blink = go.AddComponent<BlinkColor>();
			blink.colors = new[] { Color.white, Color.yellow };
			blink.swapInterval = 0.5f;
		}
		GemShooter Shooter(Transform parent)
		{
			var shooter = Add<GemShooter>("GemShooter", parent);
			shooter.gemPrefab = gem;
			return shooter;
		}
		void Sounds(GameObject go, params AudioClip[] clips)
		{
			go.AddComponent<PlaySoundEvent>().clips = clips;
		}
		AnimationEvent SoundAt(float time, int index = 0)
		{
			return new AnimationEvent { time = time, functionName = "OnPlaySoundEvent", intParameter = index };
		}
		GameObject ModelSpot(Transform parent)
		{
			var spot = Obj("ModelSpot", parent);
			spot.layer = LayerMask.NameToLayer("UI3D");
			return spot;
		}

		// Pre-game: the logo swoops in and out; start, settings and the claw machine.
		var preGame = View<PreGameView>();
		var p = preGame.transform;
		preGame.fadeImage = Fade(p);
		preGame.logoAnimation = Anim(Obj("Logo", p, typeof(Image)), Clip("SwoopIn", 0.5f), Clip("SwoopOut", 0.4f));
		preGame.logoSwooshInSound = Sound("SwooshIn");
		preGame.logoSwooshOutSound = Sound("SwooshOut");
		preGame.hideOnPlay = new[]
		{
			Btn(p, "StartButton", preGame.OnStartGameButtonPress).gameObject,
			Btn(p, "SettingsButton", preGame.OnSettingsButtonPress).gameObject,
			Btn(p, "ClawMachineButton", preGame.OnClawMachineButtonPress).gameObject,
		};

		// Tutorial: taps go to the tutorial manager; the tap icon blinks when a tap is awaited.
		var tutorial = View<TutorialView>();
		tutorial.registerForInput = true;
		tutorial.fadeImage = Fade(tutorial.transform);
		tutorial.tapIcon = Obj("TapIcon", tutorial.transform, typeof(Image));
		Label(tutorial.tapIcon.transform, "TapHint", "Tap!");
		Blink(tutorial.tapIcon);
		tutorial.tapIcon.SetActive(false);

		var hud = View<HUDView>();
		hud.scoreText = Label(hud.transform, "Score", "0");
		hud.coinsText = Label(hud.transform, "Gems", "0");

		// Game over: score, gems, top score, gems to go, one banner panel, the bottom buttons.
		var over = View<GameOverView>();
		var o = over.transform;
		Anim(over.gameObject, Clip("GameOverShow", 0.5f, SoundAt(0f), SoundAt(0.3f, 1))).playAutomatically = true;
		Sounds(over.gameObject, Sound("GameOverWhoosh"), Sound("GameOverBanner"));
		over.scoreText = Label(o, "Score");
		over.coinsText = Label(o, "Gems");
		over.highestScoreContainer = Panel(o, "TopScorePanel");
		over.highestScoreText = Label(over.highestScoreContainer.transform, "TopScore");
		over.toGoContainer = Panel(o, "ToGoPanel");
		over.toGoAmount = Label(over.toGoContainer.transform, "ToGoAmount");
		Label(over.toGoContainer.transform, "ToGoHint", "gems to go for the claw machine");
		over.gemShooter = Shooter(o);
		over.gemStoreButton = Btn(o, "GemStoreButton", over.OnGemStoreButtonPress).gameObject;
		over.bottomButtonsContainer = Obj("BottomButtons", o);
		var bottom = over.bottomButtonsContainer.transform;
		Btn(bottom, "PlayAgainButton", over.OnPlayAgainButtonPress);
		Btn(bottom, "CollectionButton", over.OnCollectionButtonPress);
		over.rankingButton = Btn(bottom, "RankingButton", over.OnRankingsButtonPress);

		var banner = over.banner = Add<GameOverBanner>("Banner", o);
		var b = banner.transform;
		banner.highScorePanel = Panel(b, "HighScorePanel", "New top score!");
		banner.shareTopScoreButton = Btn(banner.highScorePanel.transform, "ShareButton", over.OnShareTopScoreButtonPress);
		banner.slotMachinePanel = Panel(b, "SlotMachinePanel", "Your free gems are ready!");
		Blink(Btn(banner.slotMachinePanel.transform, "SlotMachineButton", over.OnSlotMachineButtonPress).gameObject);
		banner.clawMachinePanel = Panel(b, "ClawMachinePanel", "You have enough gems for the claw machine!");
		Btn(banner.clawMachinePanel.transform, "ClawMachineButton", over.OnClawMachineButtonPress);
		over.rateUsContainer = banner.rateUsPanel = Panel(b, "RateUsPanel", "Enjoying the game? Rate us!");
		Btn(banner.rateUsPanel.transform, "RateUsButton", over.OnRateUsButtonPress);
		Btn(banner.rateUsPanel.transform, "NoThanksButton", over.OnStopRateUsButtonPress);
		var watch = banner.slotMachineTimerAndWatchAdPanel = Panel(b, "WatchAdPanel", "Watch an ad for free gems!");
		banner.slotMachineTimerText = Label(watch.transform, "SlotMachineTimer");
		Btn(watch.transform, "WatchAdButton", over.OnWatchAdButtonPress);
		banner.adRewardsPanel = Panel(b, "AdRewardsPanel", "Thanks for watching!");
		banner.adRewardsGemAmountText = Label(banner.adRewardsPanel.transform, "AdRewardGems");
		var buy = (banner.buyCharacterPanel = Panel(b, "BuyCharacterPanel")).transform;
		banner.characterNameText = Label(buy, "CharacterName");
		banner.characterDescriptionText = Label(buy, "CharacterDescription");
		banner.characterPriceText = Label(buy, "CharacterPrice");
		banner.characterBonusText = Label(buy, "CharacterBonus");
		banner.clawMachineHint = Panel(buy, "ClawMachineHintPanel", "Or win it in the claw machine!");
		Btn(buy, "BuyCharacterButton", over.OnBuyCharacterButtonPress);
		banner.buyGemsPanel = Panel(b, "BuyGemsPanel", "Need more gems?");
		Btn(banner.buyGemsPanel.transform, "BuyGemsButton", over.OnGemStoreButtonPress);

		// Pause: stacks over the HUD; play counts down 3-2-1.
		var pause = View<PauseView>(true);
		Label(pause.transform, "PausedTitle", "Paused");
		pause.playButton = Btn(pause.transform, "PlayButton", pause.OnPlayButtonPress).gameObject;
		pause.countdownLabel = Label(pause.transform, "Countdown");

		// Settings: three switches (the button's image is the background, a knob slides), restore, credits, back.
		var settings = View<SettingsView>();
		var s = settings.transform;
		Label(s, "SettingsTitle", "Settings");
		UISwitch Switch(string name, string text, UnityAction onClick)
		{
			var button = Btn(s, name, onClick);
			Label(button.transform, name.Replace("Button", "Label"), text);
			var sw = button.gameObject.AddComponent<UISwitch>();
			sw.background = button.gameObject.AddComponent<Image>();
			sw.switchImage = Obj("Knob", button.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
			sw.onBackgroundColor = Color.green;
			sw.offBackgroundColor = Color.gray;
			sw.onPosition = new Vector3(20f, 0f, 0f);
			sw.offPosition = new Vector3(-20f, 0f, 0f);
			return sw;
		}
		settings.muteSwitch = Switch("MuteButton", "Sound", settings.OnMuteButtonPress);
		settings.remindersSwitch = Switch("RemindersButton", "Reminders", settings.OnRemindersButtonPress);
		settings.tutorialSwitch = Switch("TutorialButton", "Tutorial", settings.OnTutorialButtonPress);
		Btn(s, "RestorePurchasesButton", settings.OnRestorePurchasesButtonPress);
		Btn(s, "CreditsButton", settings.OnCreditsButtonPress);
		Btn(s, "BackButton", settings.OnBackButtonPress);

		var credits = View<CreditsView>();
		Label(credits.transform, "Credits", "Design, code and art: the game's team\nThanks for playing!");
		Btn(credits.transform, "BackButton", back);

		// Alert: stacks over any view; a message, an optional action button and an OK button.
		var alert = View<AlertView>(true);
		alert.messageText = Label(alert.transform, "Message");
		alert.button = Btn(alert.transform, "AlertButton", alert.OnButtoPress);
		alert.buttonText = Label(alert.button.transform, "AlertButtonText");
		alert.closeButton = Btn(alert.transform, "OkButton", back);
		alert.alertSound = Sound("Alert");

		// Overlay: the speech bubble over the character; it pops in with a sound and animates away.
		var overlay = overlayManager.overlayView = View<OverlayView>(true);
		var bubble = overlay.speechBubble = Add<SpeechBubble>("SpeechBubble", overlay.transform);
		bubble.gameObject.AddComponent<Image>();
		bubble.gameObject.AddComponent<FollowTransformUIObject>().screenOffset = new Vector3(0f, 60f, 0f);
		Anim(bubble.gameObject, Clip("SpeechBubbleShow", 0.25f, SoundAt(0f)), Clip("SpeechBubbleHide", 0.25f)).playAutomatically = true;
		Sounds(bubble.gameObject, Sound("Pop"));
		Set(bubble, "_speechText", Label(bubble.transform, "Speech"));

		// Gem store: three packs with quantity, price and buy button.
		var store = View<GemStoreView>();
		UnityAction[] buyPack = { store.OnBuyPack1ButtonPress, store.OnBuyPack2ButtonPress, store.OnBuyPack3ButtonPress };
		for (int i = 1; i <= 3; i++)
		{
			var pack = Obj("Pack" + i, store.transform).transform;
			Set(store, "pack" + i + "Quantity", Label(pack, "Pack" + i + "Quantity"));
			Set(store, "pack" + i + "Price", Label(pack, "Pack" + i + "Price"));
			Btn(pack, "BuyPack" + i + "Button", buyPack[i - 1]);
		}
		store.balanceText = Label(store.transform, "Balance");
		Btn(store.transform, "BackButton", back);

		// Slot machine: play once; the amount spins, then the gems are shot out.
		var slots = View<SlotMachineView>();
		slots.balanceLabel = Label(slots.transform, "Balance");
		slots.playButton = Btn(slots.transform, "PlayButton", slots.OnPlayButtonPress);
		slots.playSound = Sound("SlotMachinePlay");
		slots.slotMachine = Add<SlotMachine>("SlotMachine", slots.transform);
		slots.slotMachine.amountText = Label(slots.slotMachine.transform, "SlotAmount", "?");
		slots.slotMachine.gemShooter = Shooter(slots.slotMachine.transform);

		var claw = View<ClawMachineView>();
		claw.registerForInput = true;
		claw.clawMachine = clawMachine;
		claw.balanceLabel = Label(claw.transform, "Balance");
		claw.backButton = Btn(claw.transform, "BackButton", back);

		// Collection: browse with previous/next; the select button's text says what it does.
		var collection = View<CollectionView>();
		var c = collection.transform;
		collection.modelSpot = ModelSpot(c);
		collection.nameText = Label(c, "Name");
		collection.descriptionText = Label(c, "Description");
		collection.rareMark = Panel(c, "RarePanel", "Rare!");
		collection.selectButton = Btn(c, "SelectButton", collection.OnSelectButtonPress);
		collection.selectButtonText = Label(collection.selectButton.transform, "SelectButtonText");
		Btn(c, "PreviousButton", collection.OnPreviousButtonPress);
		Btn(c, "NextButton", collection.OnNextButtonPress);
		Btn(c, "BackButton", back);

		var unlock = View<CharacterUnlockView>();
		var u = unlock.transform;
		unlock.modelSpot = ModelSpot(u);
		unlock.titleText = Label(u, "Title");
		unlock.nameText = Label(u, "Name");
		unlock.descriptionText = Label(u, "Description");
		unlock.playButton = Btn(u, "PlayButton", unlock.OnPlayButtonPress);
		unlock.shareButton = Btn(u, "ShareButton", unlock.OnShareButtonPress);
		Btn(u, "CloseButton", unlock.OnCloseButtonPress);

		var multiplier = View<BuyGemMultiplierView>();
		var m = multiplier.transform;
		multiplier.nameLabel = Label(m, "Name");
		multiplier.descriptionLabel = Label(m, "Description");
		multiplier.priceLabel = Label(m, "Price");
		Btn(m, "BuyButton", multiplier.OnPurchaseButtonPress);
		Btn(m, "BackButton", back);

		// Like us: the code field turns the redeem button on; the like button opens the page.
		var like = View<LikeUsOnFacebookView>();
		var l = like.transform;
		like.facebookUrl = "https://www.facebook.com/";
		like.characterToUnlockID = "owl";
		Label(l, "LikeUsHint", "Like our page for the code!");
		like.codeField = Add<InputField>("CodeField", l);
		like.codeField.onValueChanged.AddListener(like.OnCodeFieldStringChange);
		like.redeemButton = Btn(l, "RedeemButton", like.OnRedeemButtonPress);
		Btn(l, "LikeButton", like.LikeButtonPress);
		Btn(l, "BackButton", back);
	}
}
