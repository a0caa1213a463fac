/*
 * Schedules Android local notifications and cancels them again when the app starts or resumes.
 * ScheduleNotification does nothing while notificationsEnabled is false. Otherwise it records each
 * returned id of zero or more in a PlayerPrefsX int array, and ClearAllNotifications cancels
 * everything and then each recorded id. The enabled flag is stored through Persistence under its
 * own key and defaults to true.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class NotificationManager : MonoSingleton<NotificationManager>, IPersistable
{
    private const string KEY_NOTIFICATIONS_ENABLED = "Notifications.Enabled";

    public static bool notificationsEnabled = true;

    void Start()
    {
        Persistence.Register(this, Persistence.Priority.Normal);

        ClearAllNotifications();
        RequestNotificationAuthorization();
    }

    public void Save()
    {
        Prefs.SetBool(KEY_NOTIFICATIONS_ENABLED, notificationsEnabled);
    }

    public void Load()
    {
        notificationsEnabled = Prefs.GetBool(KEY_NOTIFICATIONS_ENABLED, true);
    }

    /// <summary>
    /// Resuming from the background clears notifications scheduled while paused, matching the clear
    /// done in Start.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            ClearAllNotifications();
        }
    }

    static void RequestNotificationAuthorization()
    {
    }

    public static void ScheduleNotification(string message, string buttonMessage,
                                            int secondsFromNow, string sound = null)
    {
        if (notificationsEnabled == false)
        {
            return;
        }

        var _androidOption = new AndroidNotificationConfiguration(secondsFromNow, message, buttonMessage, buttonMessage);
        var _notifId = EtceteraAndroid.scheduleNotification(_androidOption);
        // Negative ids are not recorded, so ClearAllNotifications never cancels them one by one.
        if (_notifId >= 0)
        {
            var _notifIds = PlayerPrefsX.GetIntArray("AndroidNotifIds");
            List<int> _notifList = new List<int>();

            if (_notifIds != null)
            {
                _notifList.AddRange(_notifIds);
            }

            _notifList.Add(_notifId);

            PlayerPrefsX.SetIntArray("AndroidNotifIds", _notifList.ToArray());
        }

        // The log line is written even when scheduling returned a negative id.
        D.log(string.Format("[Local Notif]: \"{0}\" scheduled to fire in {1} seconds.", message, secondsFromNow));
    }

    public static void ClearAllNotifications()
    {
        EtceteraAndroid.cancelAllNotifications();

        var _notifIds = PlayerPrefsX.GetIntArray("AndroidNotifIds");

        foreach (var _notifId in _notifIds)
        {
            EtceteraAndroid.cancelNotification(_notifId);
        }
    }
}
