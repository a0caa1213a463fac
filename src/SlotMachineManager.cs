/*
 * Decides slot machine rewards and the cooldown before the next play, and persists the play count,
 * bonus indices and next play time. GetReward picks the payout from the play count, counts the
 * play and resets the cooldown. PlayAvailable compares the stored time with WorldTime. Save also
 * schedules reminder notifications, so reminders are set whenever Persistence saves, such as when
 * the app pauses.
 */
using System;
using UnityEngine;

public class SlotMachineManager : MonoSingleton<SlotMachineManager>, IPersistable
{
    private const string KEY_TOTAL_NUM_PLAYS        = "SlotMachine.TotalNumberOfPlays";
    private const string KEY_NEXT_MEGAREWARD_INDEX  = "SlotMachine.NextMegaRewardIndex";
    private const string KEY_NEXT_BIGREWARD_INDEX1   = "SlotMachine.NextBigRewardIndex1";
    private const string KEY_NEXT_BIGREWARD_INDEX2   = "SlotMachine.NextBigRewardIndex2";
    private const string KEY_NEXT_PLAY_TIME         = "SlotMachine.NextPlayTime";

    /// <summary>
    /// When set, every cooldown is ten seconds instead of an entry from _playTimers.
    /// </summary>
    [SerializeField] private bool _debugPlayTimer;
    /// <summary>
    /// Cooldown in seconds for each play count; counts past the end of the array reuse the last
    /// entry.
    /// </summary>
    [SerializeField] private int[] _playTimers;
    [SerializeField] private int _rewardRangeBottom;
    [SerializeField] private int _rewardRangeTop;
    [SerializeField] private int _rewardNeededDeviationBottom;
    [SerializeField] private int _rewardNeededDeviationTop;
    [SerializeField] private int _minimumReward;
    [SerializeField] private int _bigRewardAmount;
    [SerializeField] private int _megaRewardAmount;
    [SerializeField]
    private string[] _rewardReadyMessages;
    [SerializeField]
    private string[] _rewardReadyButtonMessages;
    [SerializeField]
    private string[] _rewardIgnoredMessages;

    /// <summary>
    /// Plays so far; GetReward compares this count against the bonus indices to pick mega and big
    /// rewards.
    /// </summary>
    private int _totalNumberOfPlays;
    private int _nextMegaRewardIndex;
    private int _nextBigRewardIndex1;
    private int _nextBigRewardIndex2;

    private int _nextPlayTime;

    void Start()
    {
        Persistence.Register(this, Persistence.Priority.Normal);
    }

    public void Save()
    {
        Prefs.Set(KEY_TOTAL_NUM_PLAYS, _totalNumberOfPlays);
        Prefs.Set(KEY_NEXT_MEGAREWARD_INDEX, _nextMegaRewardIndex);
        Prefs.Set(KEY_NEXT_BIGREWARD_INDEX1, _nextBigRewardIndex1);
        Prefs.Set(KEY_NEXT_BIGREWARD_INDEX2, _nextBigRewardIndex2);
        Prefs.Set(KEY_NEXT_PLAY_TIME, _nextPlayTime);

        ScheduleNotifications();
    }

    public void Load()
    {
        _totalNumberOfPlays     = (int)Prefs.Get(KEY_TOTAL_NUM_PLAYS, 0);
        // Each default is computed whether or not the key exists, and the play time default reads
        // _totalNumberOfPlays, which is already loaded on the line above.
        _nextMegaRewardIndex    = (int)Prefs.Get(KEY_NEXT_MEGAREWARD_INDEX, GetNextMegaRewardIndex(0));
        _nextBigRewardIndex1     = (int)Prefs.Get(KEY_NEXT_BIGREWARD_INDEX1, GetNextMegaRewardIndex(0));
        _nextBigRewardIndex2     = (int)Prefs.Get(KEY_NEXT_BIGREWARD_INDEX2, GetNextMegaRewardIndex(0));
        _nextPlayTime           = (int)Prefs.Get(KEY_NEXT_PLAY_TIME, GetNextPlayTime());
    }

    public bool PlayAvailable()
    {
        return WorldTime.HasPassed(NextPlayTime);
    }

    public int NextPlayTime
    {
        get { return _nextPlayTime; }
    }

    public string NextPlayTimeString
    {
        get
        {
            return WorldTime.TimeString(WorldTime.SecondsFromNow(NextPlayTime));
        }
    }

    public int GetReward()
    {
        int _reward = 0;

        // The first play pays 100, still raised to _minimumReward if that is larger.
        if (_totalNumberOfPlays < 1)
        {
            _reward = 100;
        }
        else
        {
            // Gems still missing for one claw machine play; zero or less means the player can
            // already afford it.
            int _gemNeeded = ClawMachineManager.Instance.costToPlay - GemManager.Instance.Gems;

            // The mega index is checked before either big index, so only one bonus is paid and
            // advanced per play.
            if (_totalNumberOfPlays == _nextMegaRewardIndex)
            {
                _reward = _megaRewardAmount;
                _nextMegaRewardIndex = GetNextMegaRewardIndex(_nextMegaRewardIndex);
            }
            else if (_totalNumberOfPlays == _nextBigRewardIndex1)
            {
                _reward = _bigRewardAmount;
                _nextBigRewardIndex1 = GetNextMegaRewardIndex(_nextBigRewardIndex1);
            }
            else if (_totalNumberOfPlays == _nextBigRewardIndex2)
            {
                _reward = _bigRewardAmount;
                _nextBigRewardIndex2 = GetNextMegaRewardIndex(_nextBigRewardIndex2);
            }
            else
            {
                if (_gemNeeded <= 0)
                {
                    // Integer Random.Range excludes the top value, so the result lies from
                    // _rewardRangeBottom to _rewardRangeTop minus one.
                    _reward = UnityEngine.Random.Range(_rewardRangeBottom, _rewardRangeTop);
                }
                else
                {
                    // Aims the reward near the shortfall: a cost of 100 with 70 gems needs 30, and
                    // deviations of 5 and 10 give 25 to 39.
                    _reward = UnityEngine.Random.Range(
                        _gemNeeded - _rewardNeededDeviationBottom, _gemNeeded + _rewardNeededDeviationTop);
                }
            }
        }

        _reward = Mathf.Max(_minimumReward, _reward);

        // The count and cooldown advance after the reward is chosen, so GetNextPlayTime picks the
        // timer for the new count.
        ++_totalNumberOfPlays;
        _nextPlayTime = GetNextPlayTime();

        return _reward;
    }

    int GetNextMegaRewardIndex(int currentIndex)
    {
        // Integer division drops the remainder before rounding. From 57 the base is 0 and the
        // result 10 to 100; from 150 the base is 100 and the result 110 to 200.
        return UnityEngine.Random.Range(10, 101) + Mathf.RoundToInt(currentIndex / 100) * 100;
    }

    int GetNextPlayTime()
    {
        if (_debugPlayTimer)
        {
            return WorldTime.CurrentTime + 10;
        }
        else
        {
            int _index = Mathf.Min(_playTimers.Length - 1, _totalNumberOfPlays);
            return WorldTime.CurrentTime + _playTimers[_index];
        }
    }

    void ScheduleNotifications()
    {
        int _secondsFromNow = WorldTime.SecondsFromNow(_nextPlayTime);
        string _message;
        string _buttonMessage;

        // While there is still time to wait, one reminder fires when play unlocks.
        if (_secondsFromNow > 0)
        {
            _message = _rewardReadyMessages.PickRandom();
            _buttonMessage = _rewardReadyButtonMessages.PickRandom();

            NotificationManager.ScheduleNotification(_message, _buttonMessage, _secondsFromNow);
        }
        else
        {
            _buttonMessage = _rewardReadyButtonMessages.PickRandom();
            // When a play is already available, reminders are set for 30 minutes, 1 day, 3 days
            // and 7 days, all with the same button text.
            _secondsFromNow = 1800;
            _message = _rewardReadyMessages.PickRandom();

            NotificationManager.ScheduleNotification(_message, _buttonMessage, _secondsFromNow);

            _secondsFromNow = 86400;
            _message = _rewardIgnoredMessages.PickRandom();

            NotificationManager.ScheduleNotification(_message, _buttonMessage, _secondsFromNow);

            _secondsFromNow = 259200;
            _message = _rewardIgnoredMessages.PickRandom();

            NotificationManager.ScheduleNotification(_message, _buttonMessage, _secondsFromNow);

            _secondsFromNow = 604800;
            _message = _rewardIgnoredMessages.PickRandom();

            NotificationManager.ScheduleNotification(_message, _buttonMessage, _secondsFromNow);
        }
    }
}
