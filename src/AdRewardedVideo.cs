/*
 * Wraps the shared rewarded-video ad. Construction subscribes to its events and requests the first
 * ad, IsLoaded and Show pass straight through to it, and closing an ad requests the next one. A
 * flag is raised when a video starts and lowered on close. Clicking through to leave the app
 * reports a store event to the global controller. Subclasses can override Show and the reward and
 * close handlers.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdRewardedVideo : MonoBehaviour
{
    /// <summary>
    /// This is read when the object is constructed, so AdmobSettings.CreateInstance must already
    /// have run or the ID is null.
    /// </summary>
    private string rewardVideoID = AdmobSettings.androidRewardedVideoID;
    private RewardBasedVideoAd rewardBasedVideo;
    private bool bonusSet;

    public AdRewardedVideo()
    {
        // RewardBasedVideoAd.Instance is shared, so every instance created adds its handlers to
        // the same ad object and takes them off again in OnDestroy.
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeavingApplication;
        RequestRewardedVideo();
    }

    /// <summary>
    /// Without this, the shared ad object would keep calling handlers on a destroyed component.
    /// </summary>
    protected virtual void OnDestroy()
    {
        rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeavingApplication;
    }

    private void RequestRewardedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, rewardVideoID);
    }

    protected virtual void Show()
    {
        this.rewardBasedVideo.Show();
    }

    public bool IsLoaded()
    {
        return this.rewardBasedVideo.IsLoaded();
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        bonusSet = true;
    }

    /// <summary>
    /// A shown video must be reloaded before IsLoaded is true again, so an override that skips this
    /// base call also stops the reload.
    /// </summary>
    public virtual void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        bonusSet = false;
        RequestRewardedVideo();
    }

    /// <summary>
    /// Does nothing here; since it is virtual, a subclass can grant the reward from it.
    /// </summary>
    public virtual void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
    }


    public void HandleRewardBasedVideoLeavingApplication(object sender, EventArgs args)
    {
        MelroRexGlobalController.iGoToStoreEvent();
    }
}
