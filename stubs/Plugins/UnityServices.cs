// Stands in for Unity's services: UnityEngine.Analytics (events are printed), UnityEngine.Advertisements (Unity Ads:
// supported, initialized and ready; Show plays the ad to the end at once) and UnityEngine.CrashLog (does nothing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Debug.Log("[Analytics] " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature)
		{
			Debug.Log(string.Format("[Analytics] Transaction {0}: {1} {2}", productId, amount, currency));
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get { return true; } }

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("[Ads] " + placementId + " played to the end");
			if (showOptions != null && showOptions.resultCallback != null)
				showOptions.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.CrashLog
{
	public static class CrashReporting
	{
		public static void Init(string appID, string version, string crashReporterKey)
		{
		}
	}
}
