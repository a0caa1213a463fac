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

	[Fact]
	public void AfterPlayAgainTheCloudsMoveByTheParallaxFactorAloneAndStayInView()
	{
		Launch();
		PlayToGameOver();
		var camera = Camera.main.transform;
		var layer = Find<ParallaxSpawn>().parallaxLayer;
		var clouds = new System.Collections.Generic.List<Transform>();
		float[] startX = null;
		float cameraX = 0f;
		// Subscribed after the sky and the camera: the new game's clouds as they are placed.
		System.Action placed = () =>
		{
			clouds = layer.transform.Cast<Transform>().Where(cloud => !clouds.Contains(cloud)).ToList();
			startX = clouds.Select(cloud => cloud.localPosition.x).ToArray();
			cameraX = camera.position.x;
		};
		GameManager.OnGameReady += placed;
		clouds = layer.transform.Cast<Transform>().ToList();
		Run("click PlayAgainButton", "wait 0.5", "click StartButton", "wait 1.5");
		GameManager.OnGameReady -= placed;

		Assert.NotEmpty(clouds);
		Assert.NotEqual(cameraX, camera.position.x);
		float halfWidth = Camera.main.orthographicSize * Screen.width / Screen.height;
		for (int i = 0; i < clouds.Count; i++)
		{
			if (clouds[i] == null) continue;
			Assert.Equal(startX[i] + (camera.position.x - cameraX) * layer.cameraFollowAmount.x, clouds[i].localPosition.x, 3);
			Assert.InRange(clouds[i].localPosition.x, -halfWidth, halfWidth);
		}
	}
}
