using UnityEngine;
using System;
using UnityEngine.Advertisements;

public class AdManager : MonoSingleton<AdManager> {

	public static event Action OnAdWatchSuccess;
	public static event Action OnAdCancelledOrFailed;
	private const string placementID = "rewardedVideo";

	public static bool IsReady{get{return Advertisement.isInitialized && Advertisement.IsReady(placementID);}}
	
	private void Start(){
		if (Advertisement.isSupported) {
			Debug.Log("[Ads]: Platform supports UnityAds");
		} else {
			Debug.Log("[Ads]: Platform does not support UnityAds");
		}
	}

	public static void Show () {
		if (IsReady) {
			ShowOptions options = new ShowOptions {resultCallback = AdFinishedCallback};
			Advertisement.Show(placementID,options);
		} else {
			Debug.Log("[Ads]: Ad not ready to show");
		}
	}

	private static void AdFinishedCallback(ShowResult results){
		switch(results){
		case ShowResult.Finished:
			if(OnAdWatchSuccess != null)
				OnAdWatchSuccess();
			break;
		case ShowResult.Failed:
			Debug.Log("[Ads]: Ad failed to show");
			if(OnAdCancelledOrFailed != null) OnAdCancelledOrFailed();
			break;
			
		case ShowResult.Skipped:
			Debug.Log("[Ads]: Ad was skipped");
			if(OnAdCancelledOrFailed != null) OnAdCancelledOrFailed();
			break;
		}
	}
}
