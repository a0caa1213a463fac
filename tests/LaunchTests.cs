using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void FirstLaunchOpensTheTutorialWithTheCharacterOnAFreshLevel()
	{
		Launch(tutorial: true);
		string look = Run("look");
		Assert.Contains("TutorialView", look);
		Assert.Contains(Find<TutorialManager>().firstMessage.Replace("\n", " / "), look);
		Assert.Contains("character Fox, not running", look);
		Assert.True(LevelBuilder.Instance.SegmentCount > 3);
		Assert.Equal("Fox", GameManager.Instance.currentCharUnlockable.name);
	}

	[Fact]
	public void LaterLaunchOpensThePreGameView()
	{
		Launch();
		string look = Run("look");
		Assert.Contains("PreGameView", look);
		Assert.DoesNotContain("TutorialView", look);
		Assert.Contains("<StartButton>", look);
		Assert.Contains("<SettingsButton>", look);
		Assert.Contains("<ClawMachineButton>", look);
	}
}
