/*
 * Keeps static lists of IPersistable objects grouped by priority and drives their Load and Save.
 * Start loads high, then normal, then low priority objects and raises OnLoadingDone. Saving runs
 * in the reverse order, flushes Prefs and then raises OnSavingDone; it happens when the app pauses
 * or quits. Destroying the component empties all three lists, so objects must register again
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class Persistence : MonoBehaviour
{
    private static readonly List<IPersistable> _lowPriority = new List<IPersistable>();
    private static readonly List<IPersistable> _normalPriority = new List<IPersistable>();
    private static readonly List<IPersistable> _highPriority = new List<IPersistable>();

    public static event System.Action OnSavingDone;
    public static event System.Action OnLoadingDone;

    public enum Priority
    {
        Low,
        Normal,
        High
    }

    void Start()
    {
        LoadAll();
    }

    void LoadAll()
    {
        foreach (var obj in _highPriority)
        {
            obj.Load();
        }

        foreach (var obj in _normalPriority)
        {
            obj.Load();
        }

        foreach (var obj in _lowPriority)
        {
            obj.Load();
        }

        if (OnLoadingDone != null)
        {
            OnLoadingDone();
        }
    }

    void SaveAll()
    {
        foreach (var obj in _lowPriority)
        {
            obj.Save();
        }

        foreach (var obj in _normalPriority)
        {
            obj.Save();
        }

        foreach (var obj in _highPriority)
        {
            obj.Save();
        }

        Prefs.SaveAll();

        if (OnSavingDone != null)
        {
            OnSavingDone();
        }
    }

    void OnDestroy()
    {
        _lowPriority.Clear();
        _normalPriority.Clear();
        _highPriority.Clear();
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            SaveAll();
        }
    }

    void OnApplicationQuit()
    {
        SaveAll();
        // Stats are printed after saving, so the output reflects the values just stored.
        Stats.PrintStats();
    }

    /// <summary>
    /// Registering the same object twice adds it twice, so its Load and Save run twice; a value
    /// outside the three named priorities is ignored.
    /// </summary>
    public static void Register(IPersistable persistable, Priority priority = Priority.Normal)
    {
        switch (priority)
        {
            case Priority.Low:
                _lowPriority.Add(persistable);
                break;
            
            case Priority.Normal:
                _normalPriority.Add(persistable);
                break;

            case Priority.High:
                _highPriority.Add(persistable);
                break;
        }
    }
}
