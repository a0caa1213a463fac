using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The claw and slot machines, sharing the top score, reminders and saving, played as in the example.</summary>
public class ClawTests : GameTest
{
	/// <summary>Launches with progress saved before.</summary>
	void LaunchWith(params (string key, object value)[] prefs)
	{
		Engine.Reset();
		foreach (var (key, value) in prefs) Prefs.Set(key, value);
		PlayerPrefs.Save();
		Launch();
	}

	void PressPlayButton(ClawMachine machine)
	{
		var p = InputManager.Instance.uiCamera3D.WorldToScreenPoint(machine.playButton.transform.position);
		Run(string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", p.x, p.y), "mouseup");
	}

	[Fact]
	public void ClawMachineIsSteeredAndUnlocksTheGrabbedBoxsCharacter()
	{
		LaunchWith(("Gem.Amount", 250));
		var owned = CollectionManager.Instance.UnlockedList;
		Run("click ClawMachineButton", "wait 1");
		var machine = Find<ClawMachine>();
		Run("key left", "wait 2");
		Assert.Equal(machine.clawHand.xLimits.y, machine.clawHand.transform.localPosition.x);
		Assert.True(machine.joystick.transform.localRotation != Quaternion.identity);
		Run("keyup left", "wait 0.5");
		Assert.True(machine.joystick.transform.localRotation == Quaternion.identity);
		float plays = Stats.Get(Stats.CLAWMACHINE_PLAY_COUNT);

		PressPlayButton(machine);
		Assert.Equal(150, GemManager.Instance.Gems);
		Assert.Equal("no active button BackButton", Run("wait 0.5", "click BackButton"));
		Run("wait 6.5");

		var box = machine.claw.AttachedBox;
		Assert.Equal("MysteryBox", box.tag);
		Assert.Equal(machine.showGiftAnimation.transform, box.parent);
		Assert.False(ViewOpen<ClawMachineView>());
		var view = Find<CharacterUnlockView>();
		var won = CollectionManager.Instance.CommonCollection.Single(u => u.name == view.nameText.text);
		Assert.True(won.Unlocked);
		Assert.Equal(owned.Contains(won) ? "Already yours!" : "New character!", view.titleText.text);
		Assert.Equal(plays + 1, Stats.Get(Stats.CLAWMACHINE_PLAY_COUNT));
		Assert.Equal(150, GemManager.Instance.Gems);
		Run("click CloseButton", "click ClawMachineButton", "wait 1");
		Assert.True(ViewOpen<ClawMachineView>() && Find<ClawMachineView>().backButton.gameObject.activeInHierarchy);
	}

	[Fact]
	public void RareBoxOfAnOwnedCharacterShowsItAsOwned()
	{
		LaunchWith(("Gem.Amount", 100), ("Collection.Unlocked.dragon", true), ("Collection.Unlocked.disco", true));
		Run("click ClawMachineButton", "wait 1");
		PressPlayButton(Find<ClawMachine>());
		Run("wait 7");
		string look = Run("look");
		Assert.Contains("Title: Already yours!", look);
		Assert.Matches("Name: (Dragon|Disco Bear)", look);
		Assert.Equal(0, GemManager.Instance.Gems);
	}

	[Fact]
	public void ClawMachineWithoutEnoughGemsOffersTheGemStore()
	{
		Launch();
		Run("click ClawMachineButton", "wait 1");
		PressPlayButton(Find<ClawMachine>());
		Assert.Contains("enough gems", Run("look"));
		Run("click AlertButton", "wait 0.5");
		Assert.True(ViewOpen<GemStoreView>());
	}

	[Fact]
	public void PickLeavesTheCollectionWhole()
	{
		Launch();
		var collection = CollectionManager.Instance;
		for (int i = 0; i < 20; i++)
		{
			Assert.Contains(ClawMachineManager.Instance.Pick(true), collection.RareCollection);
			Assert.Equal(UnlockRequirement.GambleOrPayToUnlock, ClawMachineManager.Instance.Pick(false).unlockRequirement);
		}
		Assert.Equal(6, collection.CommonCollection.Count);
		Assert.Equal(2, collection.RareCollection.Count);
	}

	[Fact]
	public void SlotMachinePaysItsRewardAndSetsTheNextTime()
	{
		LaunchWith(("SlotMachine.NextPlayTime", 0));
		PlayToGameOver();
		Run("click SlotMachineButton");
		var slot = Find<SlotMachine>();
		int gems = GemManager.Instance.Gems;
		Run("click PlayButton", "wait 8");
		Assert.Equal("100", slot.amountText.text);
		Assert.Equal(gems + 100, GemManager.Instance.Gems);
		Assert.Equal(1, Stats.Get(Stats.SLOTMACHINE_PLAY_COUNT));
		Assert.False(ViewOpen<SlotMachineView>());
		Assert.InRange(WorldTime.SecondsFromNow(SlotMachineManager.Instance.NextPlayTime), 890, 900);
		Run("pause");
		Assert.InRange(EtceteraAndroid.Pending.Values.Single().secondsFromNow, 890, 900);
	}

	[Fact]
	public void TopScoreIsSharedAsAPngOfTheScreenshot()
	{
		LaunchWith(("Stats.GamesPlayed", 3f));
		PlayToGameOver();
		Assert.Contains("HighScoreTitle", Run("look"));
		Run("click ShareButton");
		string path = Path.Combine(DataPath, "Screenshot.png");
		Assert.Equal(path, Path.GetFullPath(EtceteraAndroid.LastSharedFile));
		byte[] png = File.ReadAllBytes(path);
		Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
		int Word(int at) { return png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3]; }
		var shot = ScreenshotCamera.Instance.screenshot;
		Assert.Equal((512, 512), (Word(16), Word(20)));
		Assert.Equal((512, 512), (shot.width, shot.height));
	}

	[Fact]
	public void RemindersAreScheduledOnSaveAndClearedOnResumeAndLaunch()
	{
		Launch();
		Run("pause");
		var ids = EtceteraAndroid.Pending.Keys.ToArray();
		Assert.InRange(EtceteraAndroid.Pending[ids.Single()].secondsFromNow, 290, 300);
		Assert.Equal(ids, PlayerPrefsX.GetIntArray("AndroidNotifIds"));
		Run("resume");
		Assert.Empty(EtceteraAndroid.Pending);
		Run("pause");
		Launch();
		Assert.Empty(EtceteraAndroid.Pending);
		Run("click SettingsButton", "click RemindersButton", "pause");
		Assert.Empty(EtceteraAndroid.Pending);
	}

	[Fact]
	public void ProgressIsSavedOnPauseAndLoadedOnTheNextLaunch()
	{
		Launch();
		PlayToGameOver();
		var collection = CollectionManager.Instance;
		var penguin = collection.UnlockableWithId("penguin");
		collection.UnlockUnlockable(penguin, UnlockMethod.Paid, false);
		collection.CurrentCharUnlockable = penguin;
		int top = ScoreManager.Instance.TopScore, gems = GemManager.Instance.Gems, slots = SlotMachineManager.Instance.NextPlayTime;
		Run("pause");

		Launch();
		Assert.Equal(top, ScoreManager.Instance.TopScore);
		Assert.Equal(gems, GemManager.Instance.Gems);
		Assert.Equal(1, Stats.Get(Stats.GAMES_PLAYED));
		Assert.Equal(slots, SlotMachineManager.Instance.NextPlayTime);
		Assert.True(CollectionManager.Instance.UnlockableWithId("penguin").Unlocked);
		Assert.Equal("penguin", GameManager.Instance.currentCharUnlockable.id);
		Assert.Contains("GamesPlayed: 1", Printed(() => Run("quit")));
	}
}
