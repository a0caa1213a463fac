/*
 * Serializable unlockable item with its model, biome, lighting and prop theme, plus enums for how
 * unlocking is required and how it was done. Unlock sets the flag once and raises the static
 * OnUnlocked event unless silent; later calls return false. Prices come from IAPManager under the
 * item's IAP key, else from defaultPrice.
 */
using UnityEngine;
using System;

public enum UnlockRequirement {
	GambleOrPayToUnlock,
	PayToUnlock,
	UnlockThroughPlay,
	FacebookLike
}

public enum UnlockMethod {
	Gambled,
	Paid,
	ThroughPlay,
	FacebookLiked
}

[Serializable]
public class Unlockable {
	public string id;
	public string name;
	public string lockedDescription;
	public string unlockedDescription;
	public GameObject modelPrefab;	
	public UnlockRequirement unlockRequirement;
	public BiomeType biome;
	public LightingType lighting;
	public DecorativePropType propSet;

	public float defaultPrice = 0.99f;

	public bool isPlayable = true;

	public bool showClouds = true;

	public bool Unlocked { get; private set; }

	public static event Action<Unlockable> OnUnlocked;

	public string Description {
		get {
			if (Unlocked) return unlockedDescription;
			else return lockedDescription;
		}
	}

	public bool IAPurchasable {
		// Every requirement except UnlockThroughPlay counts as purchasable, including
		// FacebookLike.
		get { return !(unlockRequirement == UnlockRequirement.UnlockThroughPlay); }
	}

	public string PriceString {
		get { 
			string priceString = IAPManager.Instance.PriceString(IAPid);
			// A null store price falls back to 0.99 formatted as local currency.
			if (priceString != null) {
				return priceString;
			}
			else return defaultPrice.ToString("C2"); 
		}
	}

	public string IAPid {
		get {
			return Key.MakeIAPKey(id);
		}
	}
		
	public bool Unlock(bool silently = false) {
		if (!Unlocked) {
			Unlocked = true;

			if (!silently && OnUnlocked != null) {
				OnUnlocked(this);
			}

			return true;
		}
		return false;
	}
}
