/*
 * Holds the player's gem count, saved under one Prefs key and registered with Persistence. Every
 * change made through SetGemAmount raises OnGemsChange with the new total. Load assigns Gems
 * directly and raises no event. GemStoreProduct describes a purchasable gem pack and its price
 * text.
 */
using UnityEngine;
using System;

public class GemManager : MonoSingleton<GemManager>, IPersistable
{
    const string KEY_GEM_AMOUNT = "Gem.Amount";

    public AudioClip gemCollectSound;
    public int adRewardAmount = 20;
    public int rateUsRewardAmount = 100;

    public static event Action<int> OnGemsChange;

    public int Gems { get; private set; }
    
    void Start()
    {
        Persistence.Register(this, Persistence.Priority.Normal);
    }

    public void Save()
    {
        Prefs.Set(KEY_GEM_AMOUNT, Gems);
    }

    public void Load()
    {
        Gems = (int)Prefs.Get(KEY_GEM_AMOUNT, 0);
    }

    void SetGemAmount(int amount)
    {
        Gems = amount;

        if (OnGemsChange != null)
        {
            OnGemsChange(Gems);
        }
    }


    public void AddGems(int amount)
    {
        // Not clamped; a negative amount lowers the count, and the collect sound plays either way.
        SetGemAmount(Gems + amount);

        SoundManager.Instance.Play(gemCollectSound);
    }


    public void DeductGems(int amount)
    {
        // Clamped at zero: with 5 gems, deducting 8 leaves 0.
        SetGemAmount(Mathf.Max(Gems - amount, 0));
    }

    public bool CanAfford(int cost)
    {
        // Equal cost is affordable: with 10 gems, a cost of 10 gives true.
        return Gems - cost >= 0;
    }
}

[Serializable]
public class GemStoreProduct
{
    public string id;
    public float defaultPrice;
    public int quantity;

    public string IAPid
    {
        get
        {
            return Key.MakeIAPKey(id);
        }
    }

    public string PriceString
    {
        get
        {
            string priceString = IAPManager.Instance.PriceString(IAPid);

            // Until store prices are known, PriceString falls back to the local default, formatted
            // as currency with two decimals for the current culture.
            if(priceString == null)
            {
                priceString = defaultPrice.ToString("C2");
            }
            
            return priceString;
        }
    }
}
