using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the claw machine through the zoomed-in UI camera and hands the view's input to the
/// machine (the view needs registerForInput). Hiding puts both back. The back button is hidden
/// while a paid play is under way.
/// </summary>
public class ClawMachineView : BaseView {

	public ClawMachine clawMachine;
	public Text balanceLabel;
	public Button backButton;

	void Start () {
		GemManager.OnGemsChange += HandleOnGemsChange;
		ClawMachine.OnMachineStartPlaying += HandleOnMachineStartPlaying;
	}

	void OnDestroy () {
		GemManager.OnGemsChange -= HandleOnGemsChange;
		ClawMachine.OnMachineStartPlaying -= HandleOnMachineStartPlaying;
	}

	void HandleOnMachineStartPlaying () {
		backButton.gameObject.SetActive(false);
	}

	void HandleOnGemsChange (int amount) {
		balanceLabel.text = amount.ToString();
	}

	// ------ //
	// BaseView 
	// ------ //

	public override void Show () {
		balanceLabel.text = GemManager.Instance.Gems.ToString();
		backButton.gameObject.SetActive(true);

		clawMachine.gameObject.SetActive(true);
		clawMachine.Reset();
		PerspectiveUICamera.Instance.PlayClawZoomIn();

		base.Show ();
	}

	public override void Hide (bool animated = true) {
		PerspectiveUICamera.Instance.Reset();
		clawMachine.gameObject.SetActive(false);

		base.Hide (animated);
	}

	// ------ //
	// INPUT 
	// ------ //

	public override void OnPress (Vector2 pos) {
		clawMachine.OnPress(pos);
	}

	public override void OnTap (Vector2 pos) {
		clawMachine.OnTap(pos);
	}

	public override void OnDrag (DragType type) {
		clawMachine.OnDrag(type);
	}

	public override void OnDragEnded () {
		clawMachine.OnDragEnded();
	}
}
