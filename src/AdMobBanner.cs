/*
 * Wraps a Google Mobile Ads banner. Each constructor builds a BannerView from
 * AdmobSettings.androidBannerID, with a chosen size and either an anchored position or x and y
 * coordinates. It then calls RequestBanner, which loads an empty ad request and attaches the event
 * handlers. Of those handlers, only the leaving-application one does anything: it raises the
 * global go-to-store event. Destroy releases the view.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;

public class AdMobBanner
{
    /// <summary>
    /// The field is protected and HandleOnAdLoaded is virtual, so a subclass can reach the view and
    /// react to loads.
    /// </summary>
    protected BannerView bannerView;
    string bannerId = AdmobSettings.androidBannerID;

    public AdMobBanner()
    {
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);

        RequestBanner();
    }

    public AdMobBanner(AdSize bannerSize, AdPosition bannerPos)
    {
        bannerView = new BannerView(bannerId, bannerSize, bannerPos);

        RequestBanner();
    }

    public AdMobBanner(AdSize bannerSize, int xPos, int yPos)
    {
        // Places the banner at the given x and y instead of at an AdPosition anchor.
        bannerView = new BannerView(bannerId, bannerSize, xPos, yPos);

        RequestBanner();
    }

    void RequestBanner()
    {
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);

        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
    }

    public virtual void HandleOnAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MelroRexGlobalController.iGoToStoreEvent();
    }

    public void Destroy()
    {
        bannerView.Destroy();
    }

    void Awake()
    {
    }
}
