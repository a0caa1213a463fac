/*
 * Tutorial screen that keeps a full-alpha fade over the scene until the game is ready, shows a tap
 * prompt after the manager's interaction delay, and forwards presses to TutorialManager. A pause
 * brings the prompt back after the same delay. Completion takes this view off the stack and opens
 * the HUD. Awake subscribes to game readiness, Start subscribes to the tutorial events, and
 * OnDestroy unsubscribes from all three.
 */
using UnityEngine;

public class TutorialView : BaseView {
	public CanvasFade fadeImage;
	public GameObject tapIcon;
	TutorialManager _manager;

	void Awake() {
		_manager = MonoSingleton<TutorialManager>.Instance;
		GameManager.OnGameReady += HandleOnGameReady;
	}

	void Start() {
		TutorialManager.OnTutorialPause += HandleOnTutorialPause;
		TutorialManager.OnTutorialComplete += HandleOnTutorialComplete;
	}

	void OnDestroy() {
		TutorialManager.OnTutorialPause -= HandleOnTutorialPause;
		TutorialManager.OnTutorialComplete -= HandleOnTutorialComplete;
		GameManager.OnGameReady -= HandleOnGameReady;
	}

	void HandleOnGameReady() {
		fadeImage.FadeOut();
	}

	void HandleOnTutorialPause(bool paused) {
		if (paused) Invoke("ShowTapIcon", _manager.interactionDelay);
		else tapIcon.SetActive(false);
	}

	void HandleOnTutorialComplete() {
		// Passing true removes this view from UIManager's stack entirely instead of only hiding
		// it.
		UIManager.CloseView(this, true);
		UIManager.OpenView(typeof(HUDView));
	}

	public override void Show() {
		base.Show();

		if (!GameManager.Instance.GameReady) {
			fadeImage.SetAlpha(1);
		}

		Invoke("ShowTapIcon", _manager.interactionDelay);
	}

	public void ShowTapIcon() {
		tapIcon.SetActive(true);
	}

	public void OnStartGameButtonPress() {
		MonoSingleton<GameManager>.Instance.BeginRun();
	}

	public override void OnPress(Vector2 position) {
		_manager.HandleUserInput();
	}
}
