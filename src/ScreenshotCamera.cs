/*
 * Captures a promo image of a character together with either a top score or a new character name.
 * Each Take method replaces the posed character, shows only the matching container, stores the
 * callback and starts TakeScreenshot. StartCoroutine runs until the first yield, so the render,
 * the pixel copy and the callback all finish inside that Take call. The result goes into one
 * shared Texture2D.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotCamera : MonoSingleton<ScreenshotCamera>
{
	[SerializeField]
	Camera screenshotCamera;
	[SerializeField]
	Transform characterSpot;

	[Header("Top Score")]
	[SerializeField]
	Transform topScoreContainer;
	[SerializeField]
	Text scoreText;

	[Header("New Character")]
	[SerializeField]
	Transform newCharContainer;
	[SerializeField]
	Text charNameText;

	[HideInInspector]
	public Texture2D screenshot;

	Action<Texture2D> onCompleteCallback;

	void Awake()
	{
		// The camera is kept inactive so it renders only through the explicit Render call.
		screenshotCamera.gameObject.SetActive(false);
	}

	public void TakeTopScoreScreenshot(GameObject characterPrefab, int score, Action<Texture2D> onComplete)
	{
		SetupCharacter(characterPrefab);
		HideAllContainers();

		scoreText.text = score.ToString();
		topScoreContainer.gameObject.SetActive(true);

		onCompleteCallback = onComplete;

		StartCoroutine(TakeScreenshot());
	}

	public void TakeNewCharacterScreenshot(GameObject characterPrefab, string charName, Action<Texture2D> onComplete)
	{
		SetupCharacter(characterPrefab);
		HideAllContainers();

		charNameText.text = charName;
		newCharContainer.gameObject.SetActive(true);

		onCompleteCallback = onComplete;

		StartCoroutine(TakeScreenshot());
	}

	void SetupCharacter(GameObject prefab)
	{
		// Copies the children to an array first, because destroying them while enumerating the
		// transform would change the set being walked.
		foreach (Transform child in characterSpot.Cast<Transform>().ToArray())
		{
			if (child != characterSpot)
			{
				// DestroyImmediate removes the old character before the render in the same frame.
				DestroyImmediate(child.gameObject);
			}
		}

		characterSpot.gameObject.AddChild(prefab, true, null);
	}

	void HideAllContainers()
	{
		topScoreContainer.gameObject.SetActive(false);
		newCharContainer.gameObject.SetActive(false);
	}

	IEnumerator TakeScreenshot()
	{
		screenshotCamera.gameObject.SetActive(true);
		AmbientManager.SaveCurrent();
		AmbientManager.PrepareForScreenshot();

		// The active render texture is saved and restored, so other rendering is left as it was.
		RenderTexture currentRT = RenderTexture.active;

		screenshotCamera.Render();

		RenderTexture.active = screenshotCamera.targetTexture;

		int width = screenshotCamera.targetTexture.width;
		int height = screenshotCamera.targetTexture.height;

		if (screenshot == null)
		{
			// The texture is created once and reused. Each callback receives the same instance, so
			// the next screenshot overwrites it.
			screenshot = new Texture2D(width, height, TextureFormat.RGB24, false);
		}

		// ReadPixels copies from RenderTexture.active, which is why the camera's target was made
		// active just above.
		screenshot.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
		screenshot.Apply();

		RenderTexture.active = currentRT;

		AmbientManager.RestorePrevious();
		screenshotCamera.gameObject.SetActive(false);

		if (onCompleteCallback != null)
		{
			onCompleteCallback(screenshot);
		}

		// Cleared so a later capture cannot call an old callback.
		onCompleteCallback = null;

		yield return 0;
	}
}
