/*
 * Shows an interstitial ad only when a call counter kept in local prefs reaches a stored target,
 * and logs analytics on each due attempt. Start registers the single static instance and creates
 * the first AdInterstital. After a successful show, a fresh AdInterstital replaces the used one,
 * so the next attempt has its own ad object. OnDestroy clears the static instance, and Show
 * returns early once ads are bought.
 */
using UnityEngine;
using System.Collections.Generic;


public class AdsIntersTitleManager : MonoBehaviour {

	/// <summary>
	/// Current interstitial; it is replaced after each successful show.
	/// </summary>
	private AdInterstital adsObject;
	// Use this for initialization
	void Start () {

		// A duplicate is only logged, and the newer component still takes over the static
		// reference.
		if (AdsIntersTitleManager.instance != null) {
			Debug.LogError ("AdsIntersTitleManager is already exist");
		}
		instance = this;

		adsObject = new AdInterstital ();
	}
	public static AdsIntersTitleManager instance {get;private set;}

	public void Show(){

		if (MelroRexGlobalController.adsBuyed) {
			return;
		}

		// Both values start at 0 before the prefs are read.
		var current = 0;
		var target = 0;
		MgLocalPrefs.instance.GetInt (PrefsName.ADS_INTERPAGE_CURRENT_COUNT, ref current);
		MgLocalPrefs.instance.GetInt (PrefsName.ADS_INTERPAGE_COUNT, ref target);

		++current;

		// Example: with target 3 and stored count 1, the count becomes 2, no ad is due, and 2 is
		// saved. The next call makes 3, which is due. If no ad is loaded, the count stays at 3 or
		// more, so the following call is due again.
		if (current >= target) {


			// The action name differs on the first game launch.
			var analyticsAction = MtkSomeAnalytics.currentGameLaunchCount == 1
				? "1_PersClickWithAds"
					: "PersClickWithAds";
			var analyticsKey = AnalyticsKey.Create (
				                           new AppAnalyticsKey ("GamePLay", analyticsAction).SetStore ().MarkAsExperimental ());

			var analyticsKeyCountGames = AnalyticsKey.Create(
				new AppAnalyticsKey("Ads", "CountGames").SetStore().MarkAsExperimental());

			var isAdsShown = 0;
			if(adsObject.IsLoaded()){

				isAdsShown = 1;

				SomeAnalytics.send_ads_advertising ( "interstital",  true);

				GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(analyticsKey, new Dictionary<string, object>
				{
					{SomeAnalytics.lastPers, "ads_show"}
				});
				// The per-count event is sent only for the first five mini games.
				if (SomeAnalytics.currentMiniGameCount <= 5) {
					
					GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(analyticsKeyCountGames, new Dictionary<string, object>
					{
						{"ads_count", "ads_show_"+SomeAnalytics.currentMiniGameCount}
					});
					
				}

				adsObject.Show();
				// The count is reset only after a real show, so a failed attempt is retried on the
				// next call.
				current = 0;

				adsObject = new AdInterstital ();


			}else{
				GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(analyticsKey, new Dictionary<string, object>
				{
					{SomeAnalytics.lastPers, "ads_destroy"}
				});
				if (SomeAnalytics.currentMiniGameCount <= 5) {
					
					GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent (analyticsKeyCountGames, new Dictionary<string, object> {
						{"ads_count", "ads_destroy_" + SomeAnalytics.currentMiniGameCount}
					});
					
				}

				
			}
		}

		// The counter is saved on every call that gets past the bought check, whether or not an ad
		// was due.
		MgLocalPrefs.instance.SetInt (PrefsName.ADS_INTERPAGE_CURRENT_COUNT, current);
		MgLocalPrefs.instance.Save (true);

	}

	void OnDestroy()
	{
		AdsIntersTitleManager.instance = null;
	}
}
