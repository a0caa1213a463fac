using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>The level as the example plays it: runs, turns, jumps, gems, the three deaths, play again, and the level's
/// presentation (lighting, biome meshes, active obstacles).</summary>
public class LevelTests : GameTest
{
	static DeathType? _death;
	static LevelTests() { CharDeath.OnDeath += type => _death = type; }
	public LevelTests() { _death = null; }

	static Character Char { get { return GameManager.Instance.character; } }
	static Segment[] Segments() { return LevelBuilder.Instance.GetComponentsInChildren<Segment>(); }
	static Vector3 End(Segment segment) { return segment.segmentSockets[0].transform.position; }

	/// <summary>Plays frame by frame, tapping at the corners where the next segment turns and at the middle of jump
	/// boxes; returns the taps.</summary>
	int Play(float seconds)
	{
		int taps = 0;
		for (int f = 0; f < seconds * 60 && Char.Alive; f++)
		{
			Vector3 at = Char.transform.position, heading = Char.GetComponent<CharacterController>().velocity;
			heading = new Vector3(heading.x, 0f, heading.z).normalized;
			var segments = Segments();
			int i = Array.FindIndex(segments, s => End(s).z > at.z - 0.3f);
			bool turn = i >= 0 && i + 1 < segments.Length && (segments[i + 1].Direction == SegmentDirection.Right) != (heading.x > 0)
				&& End(segments[i]).z - at.z < 0.15f;
			bool jump = UnityEngine.Object.FindObjectsOfType<JumpBox>().Any(box =>
			{
				Vector3 d = at - box.GetComponent<BoxCollider>().bounds.center;
				float along = Vector3.Dot(new Vector3(d.x, 0f, d.z), heading);
				return along >= 0f && along < 0.12f && Vector3.Cross(d, heading).y * Vector3.Cross(d, heading).y < 0.25f;
			});
			taps += turn || jump ? 1 : 0;
			Run(turn || jump ? "tap" : "wait 0.017");
		}
		return taps;
	}

	/// <summary>A fresh level starting on the named segment prefab (as play again makes one), then the start button.</summary>
	void StartOn(string segment)
	{
		var factory = SegmentFactory.Instance;
		factory.startSegment = factory.segments.SelectMany(s => s.variants).Concat(new[] { factory.bonusSegment }).First(s => s.name == segment);
		GameManager.Instance.PrepareGame();
		Run("wait 0.1", "click StartButton");
	}

	[Fact]
	public void TapsTurnAtCornersWhileTheScoreCountsTheDistanceAndTheLevelGrowsAheadAndCollapsesBehind()
	{
		Launch();
		Run("click StartButton");
		Assert.True(Play(8f) >= 1);
		Assert.True(Char.Alive);
		int score = ScoreManager.Instance.GameScore;
		Assert.Equal(Mathf.FloorToInt(Char.transform.position.z / GameConstants.runUnitDistance), score);
		Assert.True(score > 15);
		Assert.Contains("Score: " + score, Run("look"));
		Assert.DoesNotContain(Segments(), s => s.name == "Start Segment");
		Assert.True(End(Segments().Last()).z > Char.transform.position.z + 10f);
		Assert.Equal(Char.transform.position.z - 10f, Camera.main.transform.position.z, 2);
		Assert.True(Vector3.Distance(Char.transform.position, Find<AudioListener>().transform.position) < 0.2f);
	}

	[Theory]
	[InlineData(null, DeathType.Fall)]
	[InlineData("Segment_3x1 Log", DeathType.Crush)]
	[InlineData("Segment_2x1 Water", DeathType.Drown)]
	public void ARunEndsInItsDeathThenTheLevelCollapsesAndTheGameOverViewShowsTheSavedTopScore(string start, DeathType death)
	{
		Launch();
		if (start == null) Run("click StartButton");
		else StartOn(start);
		Run("wait 10");
		Assert.Equal(death, _death);
		Assert.False(Char.Alive);
		Assert.True(ViewOpen<GameOverView>());
		Assert.Equal(0, LevelBuilder.Instance.SegmentCount);
		int score = ScoreManager.Instance.TopScore;
		Assert.True(score > 0);
		Assert.Contains("TopScore: " + score, Run("look"));
		Run("quit");
		Launch();
		Assert.Equal(score, ScoreManager.Instance.TopScore);
	}

	[Fact]
	public void AJumpInsideAJumpBoxClearsTheLogAndATapWhileFallingTurnsOnLanding()
	{
		Launch();
		StartOn("Segment_3x1 Log");
		Assert.Equal(1, Play(0.8f));
		Assert.True(Char.Alive && Char.transform.position.y > 0.5f);
		while (Char.GetComponent<CharacterController>().velocity.y >= 0f) Run("wait 0.017");
		Run("tap");
		Assert.True(Char.GetComponent<CharacterController>().velocity.x > 0f);
		Run("wait 0.3");
		Assert.True(Char.GetComponent<CharacterController>().velocity.x < 0f);
		Assert.True(Char.Alive);
	}

	[Fact]
	public void TheGemMultiplierMakesGemsMoreFrequentAndRunningThroughThemAddsThemToTheHUD()
	{
		Launch();
		Func<int> gemsOn100Segments = () => Enumerable.Range(0, 100).Sum(i =>
		{
			var segment = PoolManager.Pools["Pool"].Spawn(SegmentFactory.Instance.segments[4].gameObject);
			int gems = segment.GetComponentsInChildren<Gem>().Length;
			PoolManager.Pools["Pool"].Despawn(segment);
			return gems;
		});
		int plain = gemsOn100Segments();
		GameManager.Instance.currentCharUnlockable = CollectionManager.Instance.GemMultiplierUnlockable;
		Assert.True(gemsOn100Segments() > plain * 4 / 3);
		StartOn("Bonus Segment");
		Run("wait 0.5");
		Assert.True(GemManager.Instance.Gems > 0);
		Assert.Contains("Gems: " + GemManager.Instance.Gems, Run("look"));
		Assert.Contains(FXManager.Instance.fxParent.transform.Cast<Transform>(), t => t.name == "GemPickUpFX(Clone)");
	}

	[Fact]
	public void PlayAgainMakesAFreshLevelWithThePreGameView()
	{
		Launch();
		Run("click StartButton", "wait 10", "click PlayAgainButton", "wait 0.5");
		Assert.True(ViewOpen<PreGameView>());
		Assert.False(Char.Alive);
		Assert.Equal(Vector3.zero, Char.transform.position);
		Assert.Equal("Start Segment", Segments()[0].name);
		Assert.True(LevelBuilder.Instance.SegmentCount > 3);
		Assert.Equal(0, ScoreManager.Instance.GameScore);
	}

	static Unlockable Character(string id) { return CollectionManager.Instance.UnlockableWithId(id); }

	[Fact]
	public void EachThemeLoadsItsLightingSceneWhoseEffectsChangeTheLightAndItsPropsAndLogs()
	{
		Launch();
		Assert.Equal(new Color(1f, 0.95f, 0.8f), Find<LightingAttributes>().targetlight.color);
		ThemeManager.Instance.LoadCharacterTheme(Character("lion"));
		Run("wait 0.1");
		var light = Find<LightningFX>().GetComponent<Light>();
		float original = light.intensity, brightest = 0f;
		for (int i = 0; i < 60 * 5; i++) { Run("wait 0.017"); brightest = Mathf.Max(brightest, light.intensity); }
		Assert.True(brightest >= 2f && original < 1f);
		ThemeManager.Instance.LoadCharacterTheme(Character("disco"));
		Run("wait 0.1");
		light = Find<DancefloorFX>().GetComponent<Light>();
		Color before = light.color;
		Run("wait 0.5");
		Assert.NotEqual(before, light.color);
		Assert.False(ThemeManager.Instance.clouds.activeSelf);
		var spot = new GameObject("Spot");
		PropFactory.Instance.CreateProp(PropType.JumpObstacle, spot);
		Assert.Equal("Beach Log", spot.GetComponentInChildren<BiomeMesh>().GetComponent<MeshFilter>().sharedMesh.name);
		PropFactory.Instance.CreateProp(PropType.Decorative, spot);
		Assert.StartsWith("Beach", spot.transform.GetChild(1).name);
	}

	[Fact]
	public void SweeperArmsTurnAcrossThePathPusherShowsOneArmAndPounderHitsWithDustAndSound()
	{
		Launch();
		var pool = PoolManager.Pools["Pool"];
		var models = PropFactory.Instance.propModels.Find(m => m.type == PropType.ActiveObstacle2x2).models;
		var arm = pool.Spawn(models[0]).GetComponentsInChildren<BoxCollider>().First(b => b.gameObject.layer == LayerMask.NameToLayer("CrushBox"));
		Vector3 before = arm.transform.right;
		Run("wait 0.5");
		Assert.Equal(60f, Vector3.Angle(before, arm.transform.right), 0);
		Assert.Equal(0f, arm.transform.right.y, 3);
		var pusher = pool.Spawn(models[1]).GetComponent<Pusher>();
		Assert.NotEqual(pusher.arm1.activeSelf, pusher.arm2.activeSelf);
		var hit = pool.Spawn(models[2]).GetComponentInChildren<PounderHit>();
		hit.SendMessage("OnTriggerEnter", Segments()[0].GetComponentInChildren<BoxCollider>());
		Assert.Contains(hit.sound, hit.source.played);
		Assert.Contains(FXManager.Instance.fxParent.transform.Cast<Transform>(), t => t.name == "PoundDust(Clone)");
	}
}
