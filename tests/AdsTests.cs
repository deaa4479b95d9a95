/*
 * Drives the game's advertising on the stub engine: each test writes PlayerPrefs keys that
 * configure ads, builds the first scene, advances Host time or frames, and checks camera viewport
 * rects, lock objects, ad windows and lines in Host.Log. Interstitial tests also set
 * AdInterstital's static hour, date and view counters by hand, as those statics persist between
 * tests. Ad clicks, purchases and rewards are fed in by calling the game's listeners and Host's
 * tap, pause and resume directly.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// 50/720 ≈ 0.0694, the height share of a 50-high banner on a 720-high screen; the game camera
    /// is expected to start at this y and the banner camera to be this tall.
    /// </summary>
    const float BannerShare = 50f / 720f;

    readonly Camera game;
    readonly Camera bannerBack;

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts after Host.Reset with its own
    /// two cameras.
    /// </summary>
    public AdsTests()
    {
        Host.Reset();
        game = NewCamera("Main Camera");
        // The stub's Camera.main looks for this tag, so game becomes the main camera and
        // bannerBack does not.
        game.gameObject.tag = "MainCamera";
        bannerBack = NewCamera("CameraForBannerBack");
    }

    static Camera NewCamera(string name)
    {
        var camera = new GameObject(name).AddComponent<Camera>();
        UnityEngine.Object.DontDestroyOnLoad(camera.gameObject);
        return camera;
    }

    /// <summary>
    /// Takes key, value pairs: a string value goes to SetString and any other is unboxed as int, so
    /// Prefs("A", 1, "B", "x") sets int A and string B; a float value or an odd count throws.
    /// </summary>
    static void Prefs(params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
        {
            if (pairs[i + 1] is string s)
                PlayerPrefs.SetString((string)pairs[i], s);
            else
                PlayerPrefs.SetInt((string)pairs[i], (int)pairs[i + 1]);
        }
    }

    static GameObject FirstScene()
    {
        var global = new GameObject("Global");
        global.AddComponent<MtkSomeAnalytics>();
        global.AddComponent<MelroRexGlobalController>();
        Host.Run(1.2f);
        return global;
    }

    /// <summary>
    /// Precision 4 compares after rounding to four decimals, so float error in the rect doesn't
    /// fail the test.
    /// </summary>
    static void AssertRect(float y, float height, Camera camera)
    {
        Assert.Equal(y, camera.rect.y, 4);
        Assert.Equal(height, camera.rect.height, 4);
    }

    [Fact]
    public void J1_AdsStartAndBannerShowsOnListedScreensOnly()
    {
        // The banner is listed for the choose and draw screens; the asserts below show position 1
        // puts it at the bottom, the banner camera from y 0 to BannerShare and the game camera
        // above.
        Prefs("AdsStartShowFrom", 1, "AdsUnlockCountColors", 2, "AdsInterpageLimitHour", 6, "AdsInterpageLimitDay", 100,
            "AdsBannerScenes", "choose,draw", "AdsBannerSize", 1, "AdsBannerPosition", 1);

        var global = FirstScene();
        var moved = new GameObject("moved").AddComponent<SpriteGUIWidget>();
        moved.gameObject.tag = "MoveDownIfBanner";

        Assert.Contains("MobileAds: Initialize ca-app-pub-0000000000000000~1000000000", Host.Log);
        Assert.Contains("UnityAds: GDPR consent True", Host.Log);
        Assert.NotNull(global.GetComponent<MyAdsVideoManager>());
        Assert.NotNull(global.GetComponent<AdsIntersTitleManager>());

        Messenger.Broadcast("Drawing");
        AssertRect(BannerShare, 1f - BannerShare, game);
        AssertRect(0f, BannerShare, bannerBack);

        Messenger.Broadcast("Playing");
        AssertRect(0f, 1f, game);
        Assert.Equal(0f, moved.AlignmentOffset.y);

        Messenger.Broadcast("sceneChoose");
        Host.Frame();
        AssertRect(BannerShare, 1f - BannerShare, game);

        // The load is played at the end of the frame, so a frame must run; scene 1 is not a listed
        // screen, and the game camera gets the full screen back.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Host.Frame();
        AssertRect(0f, 1f, game);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void UnknownBannerSizeGivesTheSmartBanner()
    {
        // Size 7 matches no banner size, yet the split is the same BannerShare as size 1, which
        // the test name calls the smart banner.
        Prefs("AdsStartShowFrom", 1, "AdsBannerScenes", "draw", "AdsBannerSize", 7, "AdsBannerPosition", 1);
        FirstScene();

        Messenger.Broadcast("Drawing");
        AssertRect(BannerShare, 1f - BannerShare, game);
    }

    [Fact]
    public void J2_InterstitialOnEveryNthCallUntilTheHourCapThenInTheNextHour()
    {
        // A fresh process: no hour or day seen yet.
        AdInterstital.lastHour = 25;
        AdInterstital.lastDate = DateTime.MinValue;
        AdInterstital.numberOfViewsHour = AdInterstital.numberOfViewsDay = 0;
        Prefs("AdsStartShowFrom", 1, "AdsInterpageLimitHour", 2, "AdsInterpageLimitDay", 100, "AdsInterpageCount", 2,
            "AdsBannerSize", -1);
        FirstScene();

        // Presses 2 and 4 are due and show, filling the hour cap of 2; press 6 is due but missed,
        // and press 7 misses too, so a missed ad stays due. The saved count of 3 matches the
        // presses since the last shown ad, 5 to 7.
        Assert.Equal("-S-S-DD", Calls(7));
        Assert.Equal(3, PlayerPrefs.GetInt(PrefsName.ADS_INTERPAGE_CURRENT_COUNT));

        // The clock moves into another hour.
        AdInterstital.lastHour = (DateTime.Now.Hour + 1) % 24;
        Assert.Equal("S-", Calls(2));
        Assert.Equal(1, PlayerPrefs.GetInt(PrefsName.ADS_INTERPAGE_CURRENT_COUNT));
    }

    /// <summary>
    /// Home presses, one a second: S for an interstitial shown, D for one missed, - for none due.
    /// </summary>
    static string Calls(int count)
    {
        var calls = "";
        for (int i = 0; i < count; i++)
        {
            // Only lines logged during this press are read; a show event wins over a destroy
            // event, and neither gives "-".
            int from = Host.Log.Count;
            AdsIntersTitleManager.instance.Show();
            var lines = Host.Log.Skip(from).Where(l => l.StartsWith("Analytics.CustomEvent exp_app_goo_GamePLay_1_PersClickWithAds")).ToList();
            calls += lines.Any(l => l.Contains("=ads_show")) ? "S" : lines.Any(l => l.Contains("=ads_destroy")) ? "D" : "-";
            Host.Run(1f);
        }
        return calls;
    }

    static MelroRexLock Lock(MelroRexLock.Pers pers)
    {
        var item = new GameObject(pers.ToString()).AddComponent<MelroRexLock>();
        item.objectType = MelroRexLock.ObjectType.pers;
        item.pers = pers;
        return item;
    }

    static MelroRexLock ColourLock(int index)
    {
        var pencil = new GameObject("pencil" + index);
        pencil.AddComponent<MeshRenderer>();
        pencil.transform.position = new Vector3(7f, index, 0f);
        var item = new GameObject("lock").AddComponent<MelroRexLock>();
        item.transform.SetParent(pencil.transform);
        item.objectType = MelroRexLock.ObjectType.color;
        item.colorIndex = index;
        return item;
    }

    static GameObject Window(string name)
    {
        // Ad windows appear as clones under CanvasForAdsWindow; tests also use this to check that
        // a window is gone.
        return GameObject.Find("CanvasForAdsWindow").FindChild(name + "(Clone)");
    }

    static void Watch()
    {
        Host.Tap(Window("MelroRexExplanation").FindChild("watch"));
        Host.Run(0.8f);
    }

    [Fact]
    public void J3_RewardedViewsUnlockOneCharacterOrAllColoursElseNoVideoWindow()
    {
        // Characters bat and ghost need 2 views each and colours 2 and 3 need 1, with locked times
        // of 60 minutes.
        Prefs("AdsUnlockCountPers", 2, "AdsUnlockModePers", 0, "AdsLockedPers", "bat,ghost", "AdsLockedTimePers", 60,
            "AdsUnlockCountColors", 1, "AdsLockedColors", "2,3", "AdsLockedTimeColors", 60, "AdsBannerSize", -1);
        FirstScene();
        new GameObject("CanvasForAdsWindow");
        new GameObject("Input").AddComponent<InputMT>();
        var overlay = new GameObject("ColorLockerImage");
        overlay.transform.position = new Vector3(7f, 0f, 0f);
        new GameObject("lock").AddComponent<MeshRenderer>().transform.SetParent(overlay.transform, false);
        overlay.AddComponent<ColorLockerImage>();
        var bat = Lock(MelroRexLock.Pers.bat);
        var ghost = Lock(MelroRexLock.Pers.ghost);
        var colours = new[] { ColourLock(2), ColourLock(3) };
        Host.Frame();

        bat.press();
        Host.Frame();
        Assert.NotNull(Window("MelroRexExplanation"));
        Watch();
        Assert.True(bat);
        Watch();
        Assert.False(bat);
        Assert.Null(Window("MelroRexExplanation"));
        Assert.True(ghost);

        colours[0].press();
        Host.Run(0.6f);
        // The network runs out of videos after this one.
        MobileAds.noFill = true;
        Watch();
        // One view with a count of 1 unlocks every locked colour: both colour locks and the
        // overlay are destroyed.
        Assert.False(colours[0] || colours[1] || overlay);

        // A new lock for an already unlocked character removes itself within a frame.
        Lock(MelroRexLock.Pers.bat);
        Host.Frame();
        Assert.Null(GameObject.Find("bat"));

        ghost.press();
        Host.Frame();
        Watch();
        var noVideo = Window("MelroRexNoVideo");
        Assert.Equal("No internet connection", noVideo.FindChild("text_info").GetComponent<UnityEngine.UI.Text>().text);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void RewardReachesTheLockAfterTheVideoManagerIsReplaced()
    {
        Prefs("AdsUnlockCountPers", 1, "AdsLockedPers", "bat", "AdsBannerSize", -1);
        // The first Global is destroyed and a second built; the reward from the new one must still
        // reach the bat lock.
        UnityEngine.Object.Destroy(FirstScene());
        Host.Frame();
        FirstScene();
        new GameObject("CanvasForAdsWindow");
        new GameObject("Input").AddComponent<InputMT>();
        var bat = Lock(MelroRexLock.Pers.bat);
        Host.Frame();

        bat.press();
        Host.Frame();
        Watch();
        Assert.False(bat);
    }

    static void Purchase(string product, bool succeeded)
    {
        // Calls the listeners registered for mg_iapActionComplete directly, in place of the store,
        // with "cancelled" as the error on failure, then runs a frame.
        var listeners = (Callback<IAPAction, string, bool, string>)Messenger.eventTable["mg_iapActionComplete"];
        listeners(IAPAction.Purchase, product, succeeded, succeeded ? null : "cancelled");
        Host.Frame();
    }

    [Fact]
    public void J4_NoAdsPurchaseRemovesBannerAndLocksAndLaterStartsHaveNoAds()
    {
        Prefs("AdsStartShowFrom", 1, "AdsUnlockCountPers", 1, "AdsLockedPers", "bat", "AdsBannerScenes", "draw",
            "AdsBannerSize", 1, "AdsBannerPosition", 1);
        FirstScene();
        new GameObject("CanvasForAdsWindow");
        var bat = Lock(MelroRexLock.Pers.bat);
        Host.Frame();
        Messenger.Broadcast("Drawing");

        Purchase("com.example.paint.noads", false);
        Purchase("com.example.paint.full", true);
        Assert.False(PlayerPrefs.HasKey("AdsBuyed"));
        Assert.True(bat);
        AssertRect(BannerShare, 1f - BannerShare, game);

        // A successful noads purchase saves AdsBuyed 1, unlocks bat, gives the game camera the
        // whole screen and logs purchase timing in the 0-10m and 0-60m buckets.
        Purchase("com.example.paint.noads", true);
        Assert.Equal(1, PlayerPrefs.GetInt("AdsBuyed"));
        Assert.False(bat);
        AssertRect(0f, 1f, game);
        Assert.Contains(Host.Log, l => l.StartsWith("Analytics.CustomEvent app_goo_purchase_buy {game_launch_number=1, time_current_game="));
        Assert.Contains("Analytics.CustomEvent exp_app_goo_Purchase_TimeBefore {time_purchase=0-10m}", Host.Log);
        Assert.Contains("Analytics.CustomEvent exp_app_goo_Purchase_All_TimeBefore {time_purchase=0-60m}", Host.Log);

        Host.Restart();
        var global = FirstScene();
        Assert.Null(global.GetComponent<MyAdsVideoManager>());
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("MobileAds"));
    }

    [Fact]
    public void J5_ReturnFromAnAdsStorePageCountsWithin180Seconds()
    {
        Prefs("AdsUnlockCountPers", 1);
        FirstScene();
        Func<int> returns = () => Host.Log.Count(l => l.StartsWith("Analytics.CustomEvent exp_app_goo_Ads_ReturnAfterClick"));

        RewardBasedVideoAd.Instance.Click();
        Host.Pause();
        Host.Resume();
        Assert.Equal(1, returns());

        RewardBasedVideoAd.Instance.Click();
        Host.Pause();
        // The visit is timed by the device clock: it began 180 s ago.
        var started = typeof(MelroRexGlobalController).GetField("timeInStoreInTicks", BindingFlags.NonPublic | BindingFlags.Static);
        // Backdated by exactly 180 s, the return no longer counts, so the window ends before 180
        // s.
        started.SetValue(null, DateTime.Now.Ticks - 180 * TimeSpan.TicksPerSecond);
        Host.Resume();
        Assert.Equal(1, returns());
    }

    [Theory]
    [InlineData(1, 0, 0, 4, true)]
    [InlineData(1, 0, 0, 5, false)]
    [InlineData(0, -1, 2, 5, true)]
    public void InterstitialCapsRollOverWithTheHourAndTheDay(int hoursOn, int daysOn, int hourViews, int dayViews, bool shows)
    {
        AdmobSettings.limNumberOfViewHour = 2;
        AdmobSettings.limNumberOfViewDay = 5;
        var ad = new AdInterstital();
        Host.Frame();
        // Adding 24 keeps the hour non-negative: at hour 0 with hoursOn 1 it gives 23. The statics
        // are set after construction, since the constructor can write lastDate, as the locale test
        // shows.
        AdInterstital.lastHour = (DateTime.Now.Hour + 24 - hoursOn) % 24;
        AdInterstital.lastDate = DateTime.Now.AddDays(daysOn);
        AdInterstital.numberOfViewsHour = hourViews;
        AdInterstital.numberOfViewsDay = dayViews;

        // Rows: an hour rolled over with 4 of 5 day views shows; the same with 5 of 5 hits the day
        // cap; yesterday's date rolls both counts over, so even 2 hour views and 5 day views show.
        Assert.Equal(shows, ad.IsLoaded());
    }

    [Fact]
    public void InterstitialReadsItsSavedDateUnderAnotherLocale()
    {
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // A date written while ru-RU is current must still read as today once en-US is
            // current.
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            AdInterstital.lastDate = DateTime.MinValue;
            new AdInterstital().IsLoaded();
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            AdInterstital.lastDate = DateTime.MinValue;
            new AdInterstital();
            Assert.Equal(DateTime.Now.Date, AdInterstital.lastDate.Date);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Theory]
    [InlineData(60, false)]
    [InlineData(61, true)]
    public void UnlockedCharacterLocksAgainAfterTheLockedTime(int minutesAgo, bool locked)
    {
        Prefs("AdsUnlockCountPers", 1, "AdsLockedPers", "bat", "AdsLockedTimePers", 60);
        FirstScene();
        new GameObject("CanvasForAdsWindow");
        // The unlock time is stored as whole minutes since year 1 (about a billion, within int
        // range), set minutesAgo back.
        Prefs("AdsTime_pers_bat", (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute) - minutesAgo);
        var bat = Lock(MelroRexLock.Pers.bat);
        Host.Frame();

        // With a 60-minute locked time, 60 minutes ago bat stays unlocked and its key is kept; at
        // 61 it locks again and the key is deleted.
        Assert.Equal(locked, (bool)bat);
        Assert.Equal(!locked, PlayerPrefs.HasKey("AdsTime_pers_bat"));
    }
}
