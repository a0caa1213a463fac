using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game-over view's banner: shows one of its panels at a time. The panels' buttons call
/// GameOverView's button methods.
/// </summary>
public class GameOverBanner : MonoBehaviour {

	public GameObject highScorePanel;
	public Button shareTopScoreButton;
	public GameObject slotMachinePanel;
	public GameObject clawMachinePanel;
	public GameObject rateUsPanel;
	public GameObject slotMachineTimerAndWatchAdPanel;
	public Text slotMachineTimerText;
	public GameObject adRewardsPanel;
	public Text adRewardsGemAmountText;
	public GameObject buyCharacterPanel;
	public Text characterNameText;
	public Text characterDescriptionText;
	public Text characterPriceText;
	public Text characterBonusText;
	/// <summary>
	/// Says the character can also be won in the claw machine.
	/// </summary>
	public GameObject clawMachineHint;
	public GameObject buyGemsPanel;

	void Update () {
		if (slotMachineTimerAndWatchAdPanel.activeSelf) {
			slotMachineTimerText.text = SlotMachineManager.Instance.NextPlayTimeString;
		}
	}

	public void Hide () {
		highScorePanel.SetActive(false);
		slotMachinePanel.SetActive(false);
		clawMachinePanel.SetActive(false);
		rateUsPanel.SetActive(false);
		slotMachineTimerAndWatchAdPanel.SetActive(false);
		adRewardsPanel.SetActive(false);
		buyCharacterPanel.SetActive(false);
		buyGemsPanel.SetActive(false);
	}

	/// <summary>
	/// Also takes the top-score screenshot that the share button sends; the button waits for it.
	/// </summary>
	public void ShowHighScore () {
		ShowPanel(highScorePanel);

		shareTopScoreButton.interactable = false;
		ScreenshotCamera.Instance.TakeTopScoreScreenshot(GameManager.Instance.currentCharUnlockable.modelPrefab,
		                                                 ScoreManager.Instance.TopScore, OnTopScoreScreenshot);
	}

	public void ShowSlotMachine () {
		ShowPanel(slotMachinePanel);
	}

	public void ShowClawMachine () {
		ShowPanel(clawMachinePanel);
	}

	public void ShowRateUs () {
		ShowPanel(rateUsPanel);
	}

	public void ShowSlotMachineTimerAndWatchAd () {
		ShowPanel(slotMachineTimerAndWatchAdPanel);
		Update();
	}

	public void ShowAdRewards () {
		ShowPanel(adRewardsPanel);
	}

	/// <summary>
	/// A character that can be bought or won in the claw machine.
	/// </summary>
	public void ShowBuyCharacter (Unlockable character, int gemBonus) {
		ShowBuy(character, gemBonus, true);
	}

	/// <summary>
	/// An item that can only be bought.
	/// </summary>
	public void ShowBuyOnlyCharacter (Unlockable character, int gemBonus) {
		ShowBuy(character, gemBonus, false);
	}

	public void ShowBuyGems () {
		ShowPanel(buyGemsPanel);
	}

	private void ShowBuy (Unlockable character, int gemBonus, bool canBeWon) {
		ShowPanel(buyCharacterPanel);

		characterNameText.text = character.name;
		characterDescriptionText.text = character.Description;
		characterPriceText.text = character.PriceString;
		characterBonusText.text = "Bonus " + gemBonus.ToString() + " gems!";
		clawMachineHint.SetActive(canBeWon);
	}

	private void ShowPanel (GameObject panel) {
		Hide();
		panel.SetActive(true);
	}

	private void OnTopScoreScreenshot (Texture2D screenshot) {
		shareTopScoreButton.interactable = true;
	}
}
