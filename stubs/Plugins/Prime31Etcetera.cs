// Stands in for the Prime31 Etcetera plug-in (Android): local notifications and the native share sheet.
// Notifications are not shown: scheduling prints when one would fire and keeps it in Pending until cancelled;
// sharing prints what would be shared. Pending and LastSharedFile are the stand-in's own, for the host and tests.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
	public class AndroidNotificationConfiguration
	{
		public long secondsFromNow;
		public string title;
		public string subtitle;

		public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
		{
			this.secondsFromNow = secondsFromNow;
			this.title = title;
			this.subtitle = subtitle;
		}
	}

	public static class EtceteraAndroid
	{
		// Scheduled and not yet cancelled notifications, by id.
		public static readonly Dictionary<int, AndroidNotificationConfiguration> Pending = new Dictionary<int, AndroidNotificationConfiguration>();
		// The file last handed to the share sheet (null until something is shared).
		public static string LastSharedFile;
		static int _lastId;

		public static int scheduleNotification(AndroidNotificationConfiguration config)
		{
			int id = ++_lastId;
			Pending[id] = config;
			Debug.Log(string.Format("[Notification #{0}] would fire at {1:yyyy-MM-dd HH:mm:ss} (in {2} s): {3} / {4}",
				id, DateTime.Now.AddSeconds(config.secondsFromNow), config.secondsFromNow, config.title, config.subtitle));
			return id;
		}

		public static void cancelNotification(int notificationId)
		{
			if (Pending.Remove(notificationId))
				Debug.Log("[Notification #" + notificationId + "] cancelled");
		}

		public static void cancelAllNotifications()
		{
			Pending.Clear();
			Debug.Log("[Notification] all cancelled");
		}

		public static void shareWithNativeShareIntent(string body, string subject, string chooserTitle, string pathToImage)
		{
			if (pathToImage != null && !File.Exists(pathToImage))
			{
				Debug.Log("[Share] file missing: " + pathToImage);
				return;
			}
			LastSharedFile = pathToImage;
			Debug.Log(string.Format("[Share] \"{0}\" / \"{1}\" with {2}", subject, body, pathToImage ?? "no file"));
		}
	}
}
