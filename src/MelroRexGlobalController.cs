/*
 * Sets up ads only when the no-ads purchase is absent, and keeps that setup alive across scene
 * loads. Start registers the purchase listener and the scene messages at once. After a short delay
 * it reads stored prefs that decide whether a rewarded video manager, an interstitial manager and
 * a banner are created. Scene messages and scene loads record currentScene and show or hide the
 * banner depending on whether that scene's name is in the stored list. A successful no-ads
 * purchase saves the flag, hides the banner, removes lock objects from the scene and sends
 * analytics, and a return from the store within three minutes is also reported.
 */
using UnityEngine;
using GoogleMobileAds.Api.Mediation.UnityAds;
using Beldero;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using UnityEngine.Events;

public class MelroRexGlobalController : MonoBehaviour
{
    public static string currentScene { get; private set; }
    public static string[] scenes { get; private set; }
    /// <summary>
    /// Read from the stored "AdsBuyed" key in Start and set by a successful no-ads purchase; locks
    /// check it to remove themselves.
    /// </summary>
    public static bool adsBuyed;

    /// <summary>
    /// Update consumes this flag and calls Show on adsBanner directly, so it relies on a banner
    /// already existing.
    /// </summary>
    public static bool bannerNeedShow;

    public static bool iGoToStore;
    /// <summary>
    /// Holds the start tick while the player is in the store, then is reused for the elapsed
    /// seconds on return.
    /// </summary>
    private static long timeInStoreInTicks;

    /// <summary>
    /// Created only on the delayed path where the launch, size and device checks pass. scenes is
    /// assigned on the same path, so the handlers' null check on the banner also guards their use
    /// of scenes.
    /// </summary>
    private MyAdsBanner adsBanner;

    void Start()
    {
        // When the purchase key exists the method stops here, so nothing persists across scenes
        // and no listener is registered.
        adsBuyed = MgLocalPrefs.instance.HasKey("AdsBuyed");

        if (adsBuyed)
            return;

        // Only the path without the purchase persists, which keeps the listeners registered below
        // valid across scene loads.
        DontDestroyOnLoad(gameObject);

        var settings = AdmobSettings.CreateInstance();

        UnityAds.SetGDPRConsentMetaData(true);

        Messenger.AddListener<IAPAction, string, bool, string>("mg_iapActionComplete", InAppListener);

        // Remote settings are read after a 1.1 second delay.
        StartCoroutine(MgCoroutineHelper.WaitThenCallback(1.1f, () =>
        {
            int i;

            // unlocks

            i = 0;
            MgLocalPrefs.instance.GetInt("AdsUnlockCountPers", ref i);
            int iC = 0;
            MgLocalPrefs.instance.GetInt("AdsUnlockCountColors", ref iC);
            // Adds the video manager if either unlock count is nonzero; when both are 0, no item
            // needs videos.
            if (i + iC != 0)
                gameObject.AddComponent<MyAdsVideoManager>();

            // The read starts from 777, so unless the pref replaces it, interstitials and banners
            // wait until the launch count reaches 777.
            i = 777;
            MgLocalPrefs.instance.GetInt("AdsStartShowFrom", ref i);
            if (MtkSomeAnalytics.currentGameLaunchCount >= i)
            {
                i = 0;

                // i is not reset between these reads, so each starts from the previous value: the
                // daily read from the hourly limit, and the size and position reads from the value
                // before them.
                MgLocalPrefs.instance.GetInt("AdsInterpageLimitHour", ref i);
                AdmobSettings.limNumberOfViewHour = i;

                MgLocalPrefs.instance.GetInt("AdsInterpageLimitDay", ref i);
                AdmobSettings.limNumberOfViewDay = i;

                // A zero in either limit leaves interstitials off.
                if (AdmobSettings.limNumberOfViewDay != 0 && AdmobSettings.limNumberOfViewHour != 0)
                    gameObject.AddComponent<AdsIntersTitleManager>();

                // banners

                var scenesString = string.Empty;

                MgLocalPrefs.instance.GetValue("AdsBannerScenes", ref scenesString);
                // Names are matched exactly against "choose", "draw", "play" and "main" with no
                // trimming. For example, "main, play" yields " play", which never matches.
                scenes = scenesString.Split(',');

                MgLocalPrefs.instance.GetInt("AdsBannerSize", ref i);

                // Sizes -1 and 2 mean no banner, and Huawei devices never get one. Case -1 below
                // is therefore never reached; any other unknown size gives the smart banner.
                if (i != -1 && i != 2 && scenes.Length != 0 && !SystemInfo.deviceModel.ToLower().Contains("huawei"))
                {
                    AdSize size = null;

                    // Example: 1 gives the standard banner, 3 the IAB banner, 4 the leaderboard,
                    // and 0 or an unlisted value such as 5 the smart banner.
                    switch (i)
                    {
                        case -1:
                            scenes = new string[] { };
                            size = AdSize.SmartBanner;
                            break;
                        case 0:
                        default:
                            size = AdSize.SmartBanner;
                            break;
                        case 1:
                            size = AdSize.Banner;
                            break;
                        case 3:
                            size = AdSize.IABBanner;
                            break;
                        case 4:
                            size = AdSize.Leaderboard;
                            break;
                    }

                    MgLocalPrefs.instance.GetInt("AdsBannerPosition", ref i);

                    // Only 0 puts the banner on top; 1 or any other value puts it at the bottom.
                    AdPosition position = (i == 0) ? AdPosition.Top : AdPosition.Bottom;

                    adsBanner = new MyAdsBanner(size, position);
                }
            }
        }));

        // Registered right after the delayed setup starts, so these messages can arrive before a
        // banner exists; the handlers then only record currentScene.
        Messenger.AddListener("sceneChoose", sceneChoose);
        Messenger.AddListener("Drawing", sceneDraw);
        Messenger.AddListener("Playing", scenePlaying);

        // Every scene load goes through sceneMain, so a freshly loaded scene counts as "main"
        // until one of the messages above renames it.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        sceneMain();
    }

    void sceneChoose()
    {
        currentScene = "choose";
        if (adsBanner == null) return;

        // Unlike the other handlers, this one shows or hides the banner 0.01 seconds later.
        StartCoroutine(MgCoroutineHelper.WaitThenCallback(0.01f, () =>
        {
            if (System.Linq.Enumerable.Contains(scenes, "choose"))
            {
                adsBanner.Show();
            }
            else
            {
                adsBanner.Hide();
            }
        }));

    }

    void sceneDraw()
    {
        currentScene = "draw";
        if (adsBanner == null) return;

        if (System.Linq.Enumerable.Contains(scenes, "draw"))
        {
            adsBanner.Show();
        }
        else
        {
            adsBanner.Hide();
        }
    }

    void scenePlaying()
    {
        currentScene = "play";
        if (adsBanner == null) return;

        if (System.Linq.Enumerable.Contains(scenes, "play"))
        {
            adsBanner.Show();
        }
        else
        {
            adsBanner.Hide();
        }
    }
    void sceneMain()
    {
        currentScene = "main";
        if (adsBanner == null) return;

        if (System.Linq.Enumerable.Contains(scenes, "main"))
        {
            adsBanner.Show();
        }
        else
        {
            adsBanner.Hide();
        }
    }

    void InAppListener(IAPAction iapAction, string a_productName, bool didSucceed, string error)
    {
        // Failed purchases are ignored, as are products whose last dot-separated part isn't
        // "noads". For example, "app.pack.noads" matches but "app.pack.noads2" does not.
        if (didSucceed)
        {
            var productArray = a_productName.Split('.');

            if (productArray[productArray.Length - 1] == "noads")
            {
                MgLocalPrefs.instance.SetInt("AdsBuyed", 1);
                MgLocalPrefs.instance.Save();

                adsBuyed = true;

                if (adsBanner != null)
                    adsBanner.Hide();

                // Removing the locks opens the locked items immediately, without videos.
                foreach (var adsLock in Beldero.Utils.SceneObjects.Components<MelroRexLock>(true))
                    Destroy(adsLock.gameObject);

                // time_current_game is minutes since the app started; for example, 450 seconds
                // gives 7.5.
                GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(AnalyticsKey.Create(new AppAnalyticsKey("purchase", "buy").SetStore())
                    , new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"game_launch_number",  MtkSomeAnalytics.currentGameLaunchCount},
                        {"time_current_game", Time.realtimeSinceStartup / 60f},
                        {"time_total", MtkSomeAnalytics.timeAfterFirstLaunchInMinutes}
                    });


                {
                    var minutes = Time.realtimeSinceStartup / 60f;
                    var forEvent = getSessionTimeBucket(minutes);
                    GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(AnalyticsKey.Create(new AppAnalyticsKey("Purchase", "TimeBefore").SetStore().MarkAsExperimental())
                        , new System.Collections.Generic.Dictionary<string, object>
                        {
                            {"time_purchase", forEvent }
                        });
                }

                {
                    var minutes = MtkSomeAnalytics.timeAfterFirstLaunchInMinutes;
                    var forEvent = getTimeSinceFirstLaunchBucket(minutes);
                    GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(AnalyticsKey.Create(new AppAnalyticsKey("Purchase", "All_TimeBefore").SetStore().MarkAsExperimental())
                        , new System.Collections.Generic.Dictionary<string, object>
                        {
                            {"time_purchase", forEvent }
                        });
                }
            }
        }
    }

    void Update()
    {
        if (bannerNeedShow)
        {
            bannerNeedShow = false;
            adsBanner.Show();
        }
    }

    /// <summary>
    /// Each label's range includes its lower bound: 45 gives "30-60m", 360 gives "360-24h", 1500
    /// gives "24-48h", and 2880 or more gives the catch-all.
    /// </summary>
    string getSessionTimeBucket(float minutes)
    {
        string returnStr;

        if (minutes < 10f)
            returnStr = "0-10m";
        else if (minutes < 20f)
            returnStr = "10-20m";
        else if (minutes < 30f)
            returnStr = "20-30m";
        else if (minutes < 60f)
            returnStr = "30-60m";
        else if (minutes < 120f)
            returnStr = "60-120m";
        else if (minutes < 360f)
            returnStr = "120-360m";
        else if (minutes < 24f * 60f)
            returnStr = "360-24h";
        else if (minutes < 2f * 24f * 60f)
            returnStr = "24-48h";
        else
            returnStr = "everything else in general";

        return returnStr;
    }

    /// <summary>
    /// Same scheme with whole minutes and wider steps: 4000 is at least 2880 and under 4320, so it
    /// gives "48-72h"; 10080 or more gives the catch-all.
    /// </summary>
    string getTimeSinceFirstLaunchBucket(int minutes)
    {
        string returnStr;

        if (minutes < 60)
            returnStr = "0-60m";
        else if (minutes < 360)
            returnStr = "60-360m";
        else if (minutes < 24 * 60)
            returnStr = "360-24h";
        else if (minutes < 2 * 24 * 60)
            returnStr = "24-48h";
        else if (minutes < 3 * 24 * 60)
            returnStr = "48-72h";
        else if (minutes < 5 * 24 * 60)
            returnStr = "72-120h";
        else if (minutes < 7 * 24 * 60)
            returnStr = "120-168";
        else
            returnStr = "everything else in general";

        return returnStr;
    }

    /// <summary>
    /// Static, so it can be called before leaving for the store; it stores local time in ticks for
    /// the next resume to measure against.
    /// </summary>
    public static void iGoToStoreEvent()
    {
        iGoToStore = true;
        timeInStoreInTicks = System.DateTime.Now.Ticks;
    }

    void OnApplicationPause(bool pause)
    {
        // Only a resume (pause false) after the store event counts, and clearing the flag measures
        // each store visit once.
        if (!pause && iGoToStore)
        {
            iGoToStore = false;

            timeInStoreInTicks = System.DateTime.Now.Ticks - timeInStoreInTicks;
            // Integer division truncates the result: 150.9 seconds becomes 150 and is reported,
            // while 180 is not.
            timeInStoreInTicks /= System.TimeSpan.TicksPerSecond;

            if (timeInStoreInTicks < 180)
            {
                GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(AnalyticsKey.Create(new AppAnalyticsKey("Ads", "ReturnAfterClick").SetStore().MarkAsExperimental())
                    , new System.Collections.Generic.Dictionary<string, object>
                    {
                        {"return_after", "return_after" }
                    });
            }
        }
    }
}
