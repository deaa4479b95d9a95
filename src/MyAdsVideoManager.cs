/*
 * Rewarded video wrapper that remembers which MelroRexLock asked for a video and reports back to
 * it. A granted reward sets the lock's rewardGranted, and closing the video calls the lock's
 * adsWatched. Start registers the static instance, and OnDestroy clears it.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class MyAdsVideoManager : AdRewardedVideo {
	
	private MelroRexLock senderLock;

	public static MyAdsVideoManager instance {get;private set;}

	public UnlockItemType UnlockItem;

	// Use this for initialization
	void Start () {
		if (MyAdsVideoManager.instance != null) {
			Debug.LogError ("MyAdsVideoManager is already exist");
				}
		instance = this;
	}
	
	public bool Show(MelroRexLock sender){
		
		// The sender is stored before the load check, so it is replaced even when false is
		// returned.
		senderLock = sender;
		
		if (!IsLoaded()) {
			return false;
		}
		SomeAnalytics.send_ads_advertising ( "reward",  true);
				Show ();

		return true;
	}
	public override void HandleRewardBasedVideoRewarded (object sender, Reward args)
		{
				base.HandleRewardBasedVideoRewarded (sender, args);
				// Both callbacks go to whichever lock last called Show.
				senderLock.rewardGranted = true;
		}

		public override void HandleRewardBasedVideoClosed (object sender, EventArgs args)
		{
				base.HandleRewardBasedVideoClosed (sender, args);
				senderLock.adsWatched ();
		}

		protected override void OnDestroy()
		{
				base.OnDestroy ();
				MyAdsVideoManager.instance = null;
		}

		public delegate void UnlockItemType(MelroRexLock.ObjectType objType);

}
