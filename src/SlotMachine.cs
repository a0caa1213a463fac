using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The slot machine's display: a roll spins random amounts, stops on the reward and pays it out.
/// </summary>
public class SlotMachine : MonoBehaviour {

	public Text amountText;
	public GemShooter gemShooter;
	public float rollTime = 2f;
	public float spinInterval = 0.05f;
	public int spinMaximum = 999;

	public void Reset () {
		StopAllCoroutines();
		amountText.text = "?";
	}

	public IEnumerator Roll (int amount) {
		float end = Time.time + rollTime;

		while (Time.time < end) {
			amountText.text = Random.Range(0, spinMaximum + 1).ToString();
			yield return new WaitForSeconds(spinInterval);
		}

		amountText.text = amount.ToString();

		yield return StartCoroutine(gemShooter.ShootGems(amount));
	}
}
