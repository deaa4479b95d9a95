/*
 * Checks the analytics layer through the lines the Host test double writes to Host.Log, using
 * prefix searches on those lines. One test covers custom events that are logged at once but reach
 * the Firebase and AppMetrica back ends only after a frame, in the order they were tracked.
 * Another drives play phases through Messenger broadcasts and reads the time-bucket events, the
 * launch count and the play time carried over a restart. A theory calls the private bucket helpers
 * by reflection, one boundary value per row.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so Host.Reset runs before each one.
    /// </summary>
    public AnalyticsTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// ToArray copies the matching lines while the lock on Host.Log is held, so log lines added
    /// later cannot change the returned array.
    /// </summary>
    static string[] Lines(string prefix)
    {
        lock (Host.Log)
            return Host.Log.Where(l => l.StartsWith(prefix)).ToArray();
    }

    /// <summary>
    /// Matches on a prefix, so a caller may give only the event name and the start of its
    /// parameters; "app_goo_game_play {action=draw," matches whatever parameters follow.
    /// </summary>
    static bool Sent(string line)
    {
        return Lines("Analytics.CustomEvent " + line).Length > 0;
    }

    [Fact]
    public void J6_EventsWaitForFirebaseAndAppMetricaThenGoInOrder()
    {
        var service = GlobalSingletonBehaviour<AnalyticsService>.instance;
        // The expected value below shows how the key is built: the prefix "exp_app_goo_", then the
        // group and the name joined by an underscore.
        var key = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", "PersClick").SetStore().MarkAsExperimental());
        Assert.Equal("exp_app_goo_GamePLay_PersClick", key);

        // One call passes a string value and the other a long; both appear as value= entries in
        // the custom-event log right away, while neither back end has logged anything yet.
        service.TrackEvent(key, "first");
        service.TrackEvent("Second", 2L);
        Assert.True(Sent("exp_app_goo_GamePLay_PersClick {value=first}") && Sent("Second {value=2}"));
        Assert.Empty(Lines("Firebase:").Concat(Lines("AppMetrica:")));

        // One frame lets both back ends come up. The two queued events reach them in tracking
        // order, and "Third", tracked after that, lands behind them in both logs.
        Host.Frame();
        Assert.Equal(2, Lines("Firebase:").Length);
        service.TrackEvent("Third", "3");
        Assert.Equal(new[] { "Firebase: exp_app_goo_GamePLay_PersClick value=first", "Firebase: Second value=2", "Firebase: Third value=3" },
            Lines("Firebase:"));
        Assert.Equal(new[] { "AppMetrica: exp_app_goo_GamePLay_PersClick value=first", "AppMetrica: Second value=2", "AppMetrica: Third value=3" },
            Lines("AppMetrica:"));
    }

    [Fact]
    public void J7_PlayEventsWithTimeBucketsAndLaunchesAndPlayTimeAcrossRuns()
    {
        var analytics = new GameObject("Analytics");
        analytics.AddComponent<MtkSomeAnalytics>();
        analytics.AddComponent<SomeAnalytics>();
        // Adding the component counts one launch, so the count is 1 straight after Host.Reset.
        Assert.Equal(1, MtkSomeAnalytics.currentGameLaunchCount);

        Messenger.Broadcast("sceneChoose");
        Messenger.Broadcast("Drawing");
        // 65 s on the drawing phase falls in the "60-90s" draw bucket, and the 4 s on the playing
        // phase falls in "3-5s" play, as the asserts below check.
        Host.Run(65f);
        Messenger.Broadcast("Playing");
        Host.Run(4f);
        Messenger.Broadcast("homeButtonPress");
        Assert.True(Sent("app_goo_game_play {action=pers_start, pers=, minigame_number=1, game_launch_number=1}"));
        Assert.True(Sent("app_goo_game_play {action=draw,") && Sent("app_goo_game_play {action=play,") && Sent("app_goo_game_play {action=go_home,"));
        Assert.True(Sent("exp_app_goo_GamePlay_GameTime {draw=60-90s}"));
        Assert.True(Sent("exp_app_goo_GamePlay_GameTime {play=3-5s}"));
        Assert.True(Sent("exp_app_goo_Ads_CountGames {game_play=click_exit_1}"));

        // Five minutes of play pass on the device clock before the pause.
        typeof(MtkSomeAnalytics).GetField("timeSessionsStart", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, DateTime.Now.Ticks - 5 * TimeSpan.TicksPerMinute);
        // The asserts at the end show that these five minutes go into totalGameTimeInMinutes and
        // are still there after the restart.
        Host.Pause();
        Host.Resume();

        // Restarting the host and adding a new component stands for a second run of the app: the
        // launch count becomes 2.
        Host.Restart();
        new GameObject("Analytics").AddComponent<MtkSomeAnalytics>();
        Assert.Equal(2, MtkSomeAnalytics.currentGameLaunchCount);
        Assert.Equal(5, MtkSomeAnalytics.totalGameTimeInMinutes);
    }

    /// <summary>
    /// Rows test values just below and exactly on a bucket edge. For example, 9.99 gives "0-10m"
    /// and 10 gives "10-20m", so each bucket includes its lower edge and leaves out its upper edge.
    /// </summary>
    [Theory]
    [InlineData(typeof(MelroRexGlobalController), "getSessionTimeBucket", 9.99f, "0-10m")]
    [InlineData(typeof(MelroRexGlobalController), "getSessionTimeBucket", 10f, "10-20m")]
    [InlineData(typeof(MelroRexGlobalController), "getSessionTimeBucket", 1440f, "24-48h")]
    [InlineData(typeof(MelroRexGlobalController), "getSessionTimeBucket", 2880f, "everything else in general")]
    [InlineData(typeof(MelroRexGlobalController), "getTimeSinceFirstLaunchBucket", 59, "0-60m")]
    [InlineData(typeof(MelroRexGlobalController), "getTimeSinceFirstLaunchBucket", 60, "60-360m")]
    [InlineData(typeof(MelroRexGlobalController), "getTimeSinceFirstLaunchBucket", 10079, "120-168")]
    [InlineData(typeof(MelroRexGlobalController), "getTimeSinceFirstLaunchBucket", 10080, "everything else in general")]
    [InlineData(typeof(SomeAnalytics), "getTime_draw", 59.9f, "0-60s")]
    [InlineData(typeof(SomeAnalytics), "getTime_draw", 240f, "every other")]
    [InlineData(typeof(SomeAnalytics), "getTime_play", 1.99f, "0-2s")]
    [InlineData(typeof(SomeAnalytics), "getTime_play", 2f, "2-3s")]
    [InlineData(typeof(SomeAnalytics), "getTime_play", 60f, "every other")]
    [InlineData(typeof(SomeAnalytics), "getTime_adstime", 39.9f, "30-40s")]
    [InlineData(typeof(SomeAnalytics), "getTime_adstime", 40f, "other")]
    public void TimeLabelsTakeTheBucketThatStartsAtTheirLowerEdge(Type owner, string label, object time, string expected)
    {
        // The helpers are private instance methods, so they are found by reflection and called on
        // an instance made by the parameterless constructor; time is boxed as object, so float and
        // int rows both pass through.
        var method = owner.GetMethod(label, BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Equal(expected, method.Invoke(Activator.CreateInstance(owner), new[] { time }));
    }
}
