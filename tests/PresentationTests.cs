using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

public class PresentationTests : GameTest
{
	[Fact]
	public void ButtonsFadesBlinksSoundEventsEffectsShadowsAndTheSkyRunInTheScene()
	{
		Launch(tutorial: true);
		var played = SoundManager.Instance.Source.played;
		var fade = Find<TutorialView>().fadeImage.targetGroup;
		Assert.True(fade.alpha < 0.01f);
		var blink = Find<TutorialView>().tapIcon.GetComponent<Image>();
		var first = blink.color;
		Run("wait 0.5");
		Assert.NotEqual(first, blink.color);
		Assert.All(GameManager.Instance.character.GetComponentsInChildren<Renderer>(), r => Assert.Equal(ShadowCastingMode.Off, r.shadowCastingMode));

		var sky = Find<ParallaxSpawn>().parallaxLayer.transform;
		var clouds = sky.Cast<Transform>().ToList();
		Assert.NotEmpty(clouds);
		Run("wait 60");
		Assert.All(clouds, cloud => Assert.True(cloud == null));
		Assert.NotEmpty(sky.Cast<Transform>());

		FXManager.PlayGemPickUp(Vector3.zero);
		var fx = FXManager.Instance.fxParent.transform.GetChild(0).gameObject;
		Run("wait 1");
		Assert.True(fx == null);

		played.Clear();
		UIManager.OpenView(typeof(SettingsView));
		Run("click CreditsButton", "wait 0.1");
		Assert.Equal(new[] { "ButtonPress", "ButtonRelease" }, played.Select(c => c.name));
		played.Clear();
		UIManager.OpenView(typeof(GameOverView));
		Run("wait 0.5");
		Assert.Contains(Find<GameOverView>().GetComponent<AudioSource>().played, c => c.name == "GameOverBanner");
	}
}
