using System;
using UnityEngine;
using Xunit;

/// <summary>The rules the saved progress and the unlocks rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void PrefsKeepTypedValuesAcrossASaveAndAFreshLoad()
	{
		Engine.Reset();
		Prefs.Set("Test.Int", 42);
		Prefs.Set("Test.Float", 1.5f);
		Prefs.Set("Test.String", "fox");
		Prefs.SetBool("Test.Bool", true);
		Prefs.Set("Other.Int", 7);
		Prefs.Set("Test.Int", 43);
		Prefs.SaveAll();

		Engine.Reset();
		Assert.Equal(43, Prefs.Get("Test.Int", 0));
		Assert.Equal(1.5f, Prefs.Get("Test.Float", 0f));
		Assert.Equal("fox", Prefs.Get("Test.String", ""));
		Assert.True(Prefs.GetBool("Test.Bool", false));
		Assert.False(Prefs.GetBool("Test.Unset", false));
		Assert.Equal(5, Prefs.Get("Test.Unset", 5));
		Assert.Equal(new[] { "Test.Int", "Test.Float", "Test.String", "Test.Bool" }, Prefs.GetAllKeys("Test."));
	}

	[Fact]
	public void StatsAddUpAndComeBackFromTheirSave()
	{
		Engine.Reset();
		var stats = new GameObject("Stats").AddComponent<Stats>();
		Assert.Equal(2, Stats.Add("Rule.Count", 2));
		Assert.Equal(5, Stats.Add("Rule.Count", 3));
		Assert.Equal(0.5f, Stats.Add("Rule.Spent", 0.5f));
		stats.Save();
		Stats.Add("Rule.Count", 10);
		stats.Load();
		Assert.Equal(5f, Stats.Get("Rule.Count"));
		Assert.Equal(0.5f, Stats.Get("Rule.Spent"));
		Assert.Equal(0f, Stats.Get("Rule.Unset"));
	}

	[Fact]
	public void WorldTimeCountsWallClockSeconds()
	{
		int now = WorldTime.CurrentTime;
		Assert.InRange(now - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -1, 0);
		Assert.True(WorldTime.HasPassed(now));
		Assert.False(WorldTime.HasPassed(now + 10));
		Assert.InRange(WorldTime.SecondsFromNow(now + 60), 59, 60);
		Assert.Equal("01:02:05", WorldTime.TimeString(3725));
		Assert.Equal("00:00:00", WorldTime.TimeString(-5));
	}

	[Theory]
	[InlineData(UnlockMethod.Gambled, UnlockRequirement.GambleOrPayToUnlock)]
	[InlineData(UnlockMethod.Paid, UnlockRequirement.GambleOrPayToUnlock, UnlockRequirement.PayToUnlock)]
	[InlineData(UnlockMethod.ThroughPlay, UnlockRequirement.UnlockThroughPlay)]
	[InlineData(UnlockMethod.FacebookLiked, UnlockRequirement.FacebookLike)]
	public void EachUnlockMethodUnlocksOnlyItsRequirements(UnlockMethod method, params UnlockRequirement[] unlocks)
	{
		Engine.Reset();
		var collection = new GameObject("Collection").AddComponent<CollectionManager>();
		foreach (UnlockRequirement requirement in Enum.GetValues(typeof(UnlockRequirement)))
		{
			var character = new Unlockable { id = requirement.ToString(), unlockRequirement = requirement };
			bool expected = Array.IndexOf(unlocks, requirement) >= 0;
			Assert.Equal(expected, collection.UnlockUnlockable(character, method, false));
			Assert.Equal(expected, character.Unlocked);
			Assert.False(collection.UnlockUnlockable(character, method, false));
		}
		Assert.False(collection.UnlockUnlockable(null, method, false));
	}
}
