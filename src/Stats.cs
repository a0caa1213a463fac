using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class Stats : MonoBehaviour, IPersistable
{
	private static string STATS_PREFIX = "Stats.";
	
	public static string GAMES_PLAYED = "GamesPlayed";
	public static string SLOTMACHINE_PLAY_COUNT = "SlotMachinePlayCount";
	public static string CLAWMACHINE_PLAY_COUNT = "ClawMachinePlayCount";
	public static string ADS_WATCHED = "AdsWatched";
	public static string PURCHASE_COMPLETE = "PurchaseComplete";
	public static string REAL_CURRENCY_SPENT = "RealCurrencySpent";

	private static Dictionary<string, float> _statsDictionary = new Dictionary<string, float>();

    void Start()
    {
        Persistence.Register(this, Persistence.Priority.Normal);

#if UNITY_EDITOR || DEVELOPMENT_BUILD
		TestAnalytics();
#endif
    }

	void TestAnalytics()
	{
		string eventName = "TEST";
		var testEvent = new Dictionary<string, object>();

		testEvent.Add("TestInt1", 1234);
		testEvent.Add("TestFoat", 12.34f);
		testEvent.Add("TestBool", true);
		testEvent.Add("TestString", "Hello World");

		Analytics.CustomEvent(eventName, testEvent);
	}

    public void Save()
    {
		foreach (var pair in _statsDictionary)
        {
			Prefs.Set(pair.Key, pair.Value);
        }
    }

    public void Load()
    {
		foreach (var key in Prefs.GetAllKeys(STATS_PREFIX))
        {
			_statsDictionary[key] = System.Convert.ToSingle(Prefs.Get(key, 0f));
        }
    }

	public static int Add(string key, int amount = 1)
	{
        return Mathf.RoundToInt(Add(key, (float)amount));
	}

    public static float Add(string key, float amount)
	{
		float _value = 0;
		string _fullKey = STATS_PREFIX + key;

        if (_statsDictionary.TryGetValue(_fullKey, out _value))
		{
            _statsDictionary[_fullKey] = _value + amount;
		}
		else
		{
            _statsDictionary.Add(_fullKey, amount);
		}

		return _statsDictionary[_fullKey];
	}

    public static float Get(string key)
	{
		float _value = 0;
		string _fullKey = STATS_PREFIX + key;

        if (_statsDictionary.TryGetValue(_fullKey, out _value))
        {
            return _value;
        }
        else
        {
            return 0f;
        }
	}

	public static void PrintStats()
	{
		string _statDescription = 
			"====== Stats ======\n\n";

		foreach (var pair in _statsDictionary)
		{
			_statDescription += pair.Key.Replace(STATS_PREFIX, string.Empty) + ": " + pair.Value.ToString() + "\n";
		}

		_statDescription += "\n================";

		print(_statDescription);
	}
}
