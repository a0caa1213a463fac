/*
 * Slot machine screen with one play per showing. Show clears the _played flag, restores the button
 * and resets the machine. A press fetches a reward amount and rolls the machine to it. Afterwards
 * the play is counted, prefs are saved and the view closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SlotMachineView : BaseView {

	public Button playButton;
	public Text balanceLabel;
	public SlotMachine slotMachine;
	public AudioClip playSound;

	private bool _played;

	void Start () {
		GemManager.OnGemsChange += HandleOnGemsChange;
	}

	void OnDestroy () {
		GemManager.OnGemsChange -= HandleOnGemsChange;
	}

	void HandleOnGemsChange (int amount)
	{
		balanceLabel.text = amount.ToString();
	}

	// ------ //
	// BaseView 
	// ------ //

	public override void Show () {

		_played = false;

		playButton.gameObject.SetActive(true);
		balanceLabel.text = GemManager.Instance.Gems.ToString();

		slotMachine.Reset();

		base.Show ();
	}

	// ------ //
	// BUTTONS
	// ------ //

	public void OnPlayButtonPress () {
		// Further presses are ignored until the next Show clears the flag.
		if (_played)
			return;

		PlaySlotMachine();
	}

	private void PlaySlotMachine () {


	_played = true;

	playButton.gameObject.SetActive(false);

	// The reward is decided before the roll starts and is handed to Roll.
	int reward = SlotMachineManager.Instance.GetReward();

	StartCoroutine (RewardSequence(reward));

}

private IEnumerator RewardSequence (int amount) {

	SoundManager.Instance.Play (playSound);

	yield return StartCoroutine( slotMachine.Roll(amount) );

	// The play is counted and saved only after the roll finishes.
	Stats.Add(Stats.SLOTMACHINE_PLAY_COUNT, 1);
	Prefs.SaveAll ();

	UIManager.CloseCurrentView();

	yield return 0;

}
}
