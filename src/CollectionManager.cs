/*
 * Keeps the game's unlockable characters and extras, merges them into one lookup list, saves which
 * are unlocked and which is selected, and unlocks items when the method used matches their
 * requirement. Awake builds the combined list from the common list, the rare list and the gem
 * multiplier, so every lookup depends on Awake having run. Start unlocks the first common
 * character and the random entry, registers with Persistence, and listens to IAPManager purchases.
 * A completed purchase finds the item by its IAP id and unlocks it as Paid. It may then make the
 * item the selected character, grant bonus gems, and save all prefs.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;
using System.Collections.Generic;

public class CollectionManager : MonoSingleton<CollectionManager>, IPersistable
{
	// player prefs keys
	const string KEY_UNLOCKED = "Collection.Unlocked.";
	const string KEY_CHARACTER_SELECTED = "Collection.CharacterSelected";
	
	// list holding all characters that can be unlocked
		[SerializeField]
		private List<Unlockable> collection = new List<Unlockable>();
		[SerializeField]
		private List<Unlockable> rareCollection = new List<Unlockable>();
		[SerializeField] private Unlockable randomUnlockable;
		[SerializeField] private Unlockable gemMultiplier;
		public int gemMultiplierAmount = 3;
		public int gemMultiplierPurchaseBonus = 1000;
		public int characterPurchaseBonus = 250;
		/// <summary>
		/// Filled only in Awake, with common items first, then rare items, then the gem multiplier;
		/// the random unlockable is in it only if it also sits in one of the two lists.
		/// </summary>
		private List<Unlockable> _entireCollection = new List<Unlockable>();

		public List<Unlockable> UnlockedList
		{
			get
			{
				// Builds a new list on every access by filtering the combined list on Unlocked.
				return _entireCollection.FindAll(obj => obj.Unlocked);
			}
		}
		
		// characters that is currenly selected for player to play with
		Unlockable _charUnlockable;
		public Unlockable CurrentCharUnlockable { 
			get {
				// While nothing is selected, or after null is assigned, the first common character
				// is returned instead.
				return _charUnlockable == null ? FirstCharacter : _charUnlockable;
			}
			set {
				_charUnlockable = value;
			}
		}

		// list holding all characters that can be unlocked
		public List<Unlockable> CommonCollection { 
			get 
			{
				return collection;
			}
		}

		public List<Unlockable> RareCollection {
			get {
				return rareCollection;
			}
		}

		public Unlockable RandomUnlockable { 
			get 
			{ 
				return randomUnlockable;
			} 
		}

		public Unlockable GemMultiplierUnlockable {
			get 
			{ 
				return gemMultiplier;
			} 
		}

		// the first character of the common list
		public Unlockable FirstCharacter { 
			get 
			{
				// The common list must hold at least one entry, or this index throws.
				return collection[0];
			} 
		}
		
	void Awake()
	{
		// List order matters: lookups by id return the first match, so a duplicate id in a later
		// list is never found.
		_entireCollection.AddRange(collection);
		_entireCollection.AddRange(rareCollection);
		_entireCollection.Add(gemMultiplier);
	}

	// Use this for initialization
	void Start ()
	{
		// These two are unlocked on every start, so they count as owned even before anything is
		// loaded.
		FirstCharacter.Unlock(false);
		RandomUnlockable.Unlock(false);
		
		// register as a persistable obejct
        Persistence.Register(this, Persistence.Priority.Normal);

        IAPManager.OnPurchaseComplete += OnPurchaseComplete;
	}

    void OnDestroy()
    {
        // Matches the subscription made in Start, so a destroyed manager gets no more purchase
        // callbacks.
        IAPManager.OnPurchaseComplete -= OnPurchaseComplete;
    }
	
	public void Save()
	{
        // Only unlocked items write a key; locked items write nothing.
        foreach (Unlockable u in UnlockedList)
	    {
	        Prefs.SetBool(KEY_UNLOCKED + u.id, true);
	    }

	    // Writes the fallback first character's id when nothing was chosen.
	    Prefs.Set(KEY_CHARACTER_SELECTED, CurrentCharUnlockable.id);
	}

	public void Load()
	{
        // Goes through the combined list, so the gem multiplier is restored the same way as the
        // characters.
        foreach(Unlockable u in _entireCollection)
        {
            // check to see if player has previously unlocked this character
            if(Prefs.GetBool(KEY_UNLOCKED + u.id, false))
            {
                u.Unlock(false);
            }
        }

		// Defaults to the first character's id when no selection was saved.
		string charID = (string)Prefs.Get(KEY_CHARACTER_SELECTED, FirstCharacter.id);
		// An id missing from the combined list yields null, which the getter turns back into the
		// first character.
		CurrentCharUnlockable = UnlockableWithId(charID);
	}

	public bool IsRare(Unlockable character)
	{
		// Membership is a list lookup, so only items from the rare list count, not items that
		// merely share an id.
		return rareCollection.Contains(character);
	}

	public bool IsGemMultiplier(Unlockable character)
	{
		// Compares by id rather than by reference.
		return character.id == gemMultiplier.id;
	}

	public Unlockable UnlockableWithId(string id)
	{
		return _entireCollection.Find(obj => obj.id == id);
	}

	public List<Unlockable> GetAllUnlockables()
	{
		// Returns the internal list itself, not a copy, so changes made by a caller alter the
		// collection.
		return _entireCollection;
	}

    public List<Unlockable> GetList(UnlockRequirement requirement)
    {
        return _entireCollection.FindAll(obj => obj.unlockRequirement == requirement);
    }

    public List<Unlockable> GetListOfLocked(UnlockRequirement requirement)
    {
        return GetList(requirement).FindAll(obj => !obj.Unlocked);
    }

    public List<Unlockable> GetListOfPurchasables()
    {
        return _entireCollection.FindAll(obj => obj.IAPurchasable);
    }

    public Unlockable GetUnlockableWithIAPid(string iapID)
    {
        return _entireCollection.Find(obj => obj.IAPid == iapID);
    }
	
	/// <summary>
	/// A null unlockable returns false with no log. Gambled accepts GambleOrPayToUnlock only. Paid
	/// accepts GambleOrPayToUnlock or PayToUnlock. ThroughPlay and FacebookLiked each accept their
	/// own requirement. The result is whatever Unlock returns for a matching requirement.
	/// </summary>
	public bool UnlockUnlockable(Unlockable unlockable, UnlockMethod method, bool showUnlockView = true)
	{
        if(unlockable == null)
        {
            return false;
        }

	    bool result = false;
	    // Read before the attempt, so an item that was already owned can still show the unlock
	    // view, with false, instead of logging a warning.
	    bool wasUnlocked = unlockable.Unlocked;
	    
	    // check to see if unlockback passed
        switch (method)
        {
            case UnlockMethod.Gambled:
                if (unlockable.unlockRequirement == UnlockRequirement.GambleOrPayToUnlock)
                {
                    result = unlockable.Unlock(false);
                }
                break;
            case UnlockMethod.Paid:
                if (unlockable.unlockRequirement == UnlockRequirement.GambleOrPayToUnlock ||
                    unlockable.unlockRequirement == UnlockRequirement.PayToUnlock)
                {
                    result = unlockable.Unlock(false);
                }
                break;
            case UnlockMethod.ThroughPlay:
                if (unlockable.unlockRequirement == UnlockRequirement.UnlockThroughPlay)
                {
                    result = unlockable.Unlock(false);
                }
                break;
            case UnlockMethod.FacebookLiked:
                if (unlockable.unlockRequirement == UnlockRequirement.FacebookLike)
                {
                    result = unlockable.Unlock(false);
                }
                break;
        }

	    if(result)
	    {
	        if (showUnlockView)
	        {
	            // show the successfuly unlocked view
	            CharacterUnlockView.ShowWithCharacter(unlockable, true);

                // Sent only when the view is shown; the count is taken after the unlock, so it
                // includes this item.
                Analytics.CustomEvent("Character Unlocked", new Dictionary<string, object> {
                    { "TotalCharsUnlocked", CollectionManager.Instance.UnlockedList.Count},
                    { "Character", unlockable.id}
                });
	        }
	    }
        else if(wasUnlocked)
        {
            // show the successfuly unlocked view
            if (showUnlockView)
            {
                CharacterUnlockView.ShowWithCharacter(unlockable, false);
            }
        }
	    else
	    {
	        // Reached only when the requirement did not match, or Unlock returned false, for an
	        // item that was not already unlocked.
	        Debug.LogWarning(string.Format("[Collection]: Character {0} cannot be unlocked through method {1}", unlockable.name, method.ToString()));
	    }

	    return result;
	}

    void OnPurchaseComplete(string productID, bool restored)
    {
        Unlockable unlockable = GetUnlockableWithIAPid(productID);
        // Products already unlocked, for example by Load, are skipped, so a repeated restore does
        // nothing.
        if(unlockable != null && !unlockable.Unlocked)
        {
            // Restored purchases unlock without showing the view; the return value is not checked.
            UnlockUnlockable(unlockable, UnlockMethod.Paid, !restored);
            
            // Playable items become the selected character right away.
            if (unlockable.isPlayable)
            {
                CurrentCharUnlockable = unlockable;
            }

            // The bonus is granted only for a fresh purchase, never for a restore.
            if(unlockable.id == GemMultiplierUnlockable.id && !restored)
            {
                GemManager.Instance.AddGems(gemMultiplierPurchaseBonus);
            }
            
            // save
            Prefs.SaveAll();
        }
    }
}
