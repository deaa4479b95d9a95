// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): ads load and play on later frames of the host, nothing is shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        /// <summary>
        /// Set only by a host or a test: every load then fails with "No fill".
        /// </summary>
        public static bool noFill;

        static MobileAds()
        {
            Host.resetting += () => noFill = false;
        }

        /// <summary>
        /// Only logs here; the real call starts the Mobile Ads SDK before ads are requested.
        /// </summary>
        public static void Initialize(string appId)
        {
            Debug.Log("MobileAds: Initialize " + appId);
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(50);
        /// <summary>
        /// A fixed 50 dp here, whereas a real smart banner takes 32, 50 or 90 dp depending on the
        /// screen's height.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize(50);
        public static readonly AdSize IABBanner = new AdSize(60);
        public static readonly AdSize Leaderboard = new AdSize(90);

        internal readonly int height;

        AdSize(int height)
        {
            this.height = height;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// No type or amount here, unlike the real Reward, which carries both.
    /// </summary>
    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// What the three ad kinds share: a load answers on a later frame, a click leaves the application.
    /// </summary>
    public abstract class AdBase
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        bool loaded;

        protected void Load()
        {
            Host.Later(() =>
            {
                loaded = !MobileAds.noFill;
                if (loaded)
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// Opening, then the given steps, then closed, one frame apart; nothing without a loaded ad.
        /// </summary>
        protected void Play(params Action[] steps)
        {
            if (!loaded)
                return;
            loaded = false;
            Action[] all = new Action[steps.Length + 2];
            all[0] = () => OnAdOpening?.Invoke(this, EventArgs.Empty);
            steps.CopyTo(all, 1);
            all[all.Length - 1] = () => OnAdClosed?.Invoke(this, EventArgs.Empty);
            Next(all, 0);
        }

        static void Next(Action[] steps, int index)
        {
            if (index < steps.Length)
                Host.Later(() =>
                {
                    steps[index]();
                    Next(steps, index + 1);
                });
        }

        /// <summary>
        /// A tap on the ad: the user leaves for the advertised store page.
        /// </summary>
        public void Click()
        {
            OnAdLeavingApplication?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdBase
    {
        readonly AdSize size;

        /// <summary>
        /// The unit id and position are ignored, and Show, Hide and Destroy below are empty, so
        /// nothing is placed on screen, unlike the real banner.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            size = adSize;
        }

        public BannerView(string adUnitId, AdSize adSize, int x, int y)
        {
            size = adSize;
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
        }

        public float GetHeightInPixels()
        {
            return size.height * Screen.dpi / 160f;
        }
    }

    public class InterstitialAd : AdBase
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Load();
        }

        public void Show()
        {
            Play();
        }

        public void Destroy()
        {
        }
    }

    public class RewardBasedVideoAd : AdBase
    {
        static RewardBasedVideoAd instance;

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        static RewardBasedVideoAd()
        {
            Host.resetting += () => instance = null;
        }

        public static RewardBasedVideoAd Instance
        {
            get { return instance ?? (instance = new RewardBasedVideoAd()); }
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        public void Show()
        {
            Play(() => OnAdStarted?.Invoke(this, EventArgs.Empty),
                () => OnAdRewarded?.Invoke(this, new Reward()));
        }
    }
}
