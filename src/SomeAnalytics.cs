/*
 * Reports gameplay and ad analytics from an object that persists across scenes. Messenger events
 * and scene loads call handlers that send events through the global AnalyticsService, tagged with
 * shared static state such as the chosen character, the mini-game count and the draw count. Each
 * instance also times one activity at a time (draw, play, or time after the home button).
 * measureTime reports the elapsed bucket for the old activity before a new one starts. Ad display
 * is timed separately in static fields, and the return is reported when the app resumes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SomeAnalytics : MonoBehaviour
{
    public static bool parantalGateNeedSendShitAnalytics = false;
    /// <summary>
    /// Used as the key of the GamePLay events and as the "pers" value; while it is empty, sceneMain
    /// updates the interstitial flag but sends nothing.
    /// </summary>
    public static string lastPers = String.Empty;
    /// <summary>
    /// Sent as paint_number. It is cleared by sceneChoose and by the "painted" event, and a pause
    /// with a nonzero count reports it as "paint".
    /// </summary>
    public static int currentDrawNumber = 0;

    /// <summary>
    /// Incremented by each sceneChoose and reset only in Awake; the private setter keeps outside
    /// code from changing it.
    /// </summary>
    public static int currentMiniGameCount
    {
        get;
        private set;
    }

    /// <summary>
    /// Set on each non-LOGO scene load; it picks "PersClickWithAds" over "PersClick" in the
    /// GamePLay event names.
    /// </summary>
    public static bool interstitialMustBeShowShit = false;
    /// <summary>
    /// Non-null from a "show" report until the matching "returned" report.
    /// </summary>
    private static string lastAdsType;

    private enum CurrentAction
    {
        noone,
        draw,
        play,
        ads_time
    }


    /// <summary>
    /// Holds realtimeSinceStartup from when currentAction began, and is read by measureTime.
    /// </summary>
    private float timeActionStart = 0;
    private CurrentAction currentAction = CurrentAction.noone;

    void Awake()
    {
        // Keeps the object across scene loads, so the counters and the timer persist and
        // sceneLoaded fires for every later scene.
        DontDestroyOnLoad(gameObject);
        currentMiniGameCount = 0;

        Messenger.AddListener("sceneChoose", sceneChoose);
        Messenger.AddListener("DrawFirstDetail", DrawFirstDetail);
        Messenger.AddListener("DrawCompletely", DrawCompletely);
        Messenger.AddListener("OneDance", OneDance);

        Messenger.AddListener("Drawing", sceneDraw);
        Messenger.AddListener("Playing", scenePlaying);
        Messenger.AddListener("homeButtonPress", homeButtonPress);

        UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
    {
        // Scenes whose name contains "LOGO" neither advance the ad counter nor send main-screen
        // events.
        if (scene.name.Contains("LOGO"))
        {
            return;
        }

        sceneMain();
    }

    void sceneChoose()
    {
        // The count is raised before sending, so the second choice reports minigame_number 2.
        currentMiniGameCount++;
        currentDrawNumber = 0;


        send_game_play_event("pers_start");
        string eventAnalytics = interstitialMustBeShowShit ? "PersClickWithAds" : "PersClick";
        // On the first game launch the name gets a "1_" prefix, e.g. "1_PersClickWithAds".
        if (MtkSomeAnalytics.currentGameLaunchCount == 1)
        {
            eventAnalytics = "1_" + eventAnalytics;
        }

        eventAnalytics = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", eventAnalytics).SetStore().MarkAsExperimental());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventAnalytics, new Dictionary<string, object>
        {
            { lastPers, "start"}
        });

    }


    void DrawFirstDetail()
    {
        // Uses the same event name as sceneChoose, with the value "1_paint" under the character
        // key; no game play event is sent.
        string eventAnalytics = interstitialMustBeShowShit ? "PersClickWithAds" : "PersClick";
        if (MtkSomeAnalytics.currentGameLaunchCount == 1)
        {
            eventAnalytics = "1_" + eventAnalytics;
        }
        eventAnalytics = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", eventAnalytics).SetStore().MarkAsExperimental());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventAnalytics, new Dictionary<string, object>
        {
            { lastPers, "1_paint"}
        });
    }

    void DrawCompletely()
    {
        // Sent first because "painted" reports currentDrawNumber and then resets it.
        send_game_play_event("painted");
        string eventAnalytics = interstitialMustBeShowShit ? "PersClickWithAds" : "PersClick";
        if (MtkSomeAnalytics.currentGameLaunchCount == 1)
        {
            eventAnalytics = "1_" + eventAnalytics;
        }
        eventAnalytics = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", eventAnalytics).SetStore().MarkAsExperimental());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventAnalytics, new Dictionary<string, object>
        {
            { lastPers, "paint"}
        });
    }

    void OneDance()
    {
        string eventAnalytics = interstitialMustBeShowShit ? "PersClickWithAds" : "PersClick";
        if (MtkSomeAnalytics.currentGameLaunchCount == 1)
        {
            eventAnalytics = "1_" + eventAnalytics;
        }
        eventAnalytics = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", eventAnalytics).SetStore().MarkAsExperimental());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventAnalytics, new Dictionary<string, object>
        {
            { lastPers, "dance"}
        });
    }

    void sceneMain()
    {
        int adsInterpageCurrentCounter = 0;
        int adsInterpageCounter = 0;
        MgLocalPrefs.instance.GetInt(PrefsName.ADS_INTERPAGE_CURRENT_COUNT, ref adsInterpageCurrentCounter);
        MgLocalPrefs.instance.GetInt(PrefsName.ADS_INTERPAGE_COUNT, ref adsInterpageCounter);

        // For example, a stored 2 against a threshold of 3 gives 3 >= 3 and sets the flag, while 0
        // against 3 gives 1 and clears it.
        adsInterpageCurrentCounter++;
        if (adsInterpageCurrentCounter >= adsInterpageCounter)
        {
            interstitialMustBeShowShit = true;
        }
        else
        {
            interstitialMustBeShowShit = false;
        }



        // Returns before sending any event until a character has been chosen.
        if (lastPers == string.Empty)
        {
            return;
        }



        send_game_play_event("main_screen");

        // CountGames is sent only for mini-games 1 through 5, e.g. "main_screen_3".
        if (currentMiniGameCount > 0 && currentMiniGameCount <= 5)
        {
            string countGameEvent = AnalyticsKey.Create(new AppAnalyticsKey("Ads", "CountGames").SetStore().MarkAsExperimental());
            GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(countGameEvent, new Dictionary<string, object>
            {
                { "game_play", "main_screen_"+currentMiniGameCount }
            });
        }

        string eventAnalytics = interstitialMustBeShowShit ? "PersClickWithAds" : "PersClick";

        if (MtkSomeAnalytics.currentGameLaunchCount == 1)
        {
            eventAnalytics = "1_" + eventAnalytics;
        }

        eventAnalytics = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", eventAnalytics).SetStore().MarkAsExperimental());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventAnalytics, new Dictionary<string, object>
        {
            { lastPers, "main_screen"}
        });

        // Closes whatever activity was being timed, then stops the clock, so nothing is reported
        // until draw, play or home starts a new one.
        measureTime();
        currentAction = CurrentAction.noone;
    }

    /// <summary>
    /// Sends the "game"/"play" event with the action, character, mini-game number and launch
    /// number. "painted" and "paint" add paint_number, but only "painted" resets it to 0.
    /// </summary>
    public static void send_game_play_event(string action)
    {
        Dictionary<string, object> eventValues = new Dictionary<string, object> {
			{ "action" , action },
			{ "pers" , lastPers },
			{ "minigame_number" , currentMiniGameCount },
			{ "game_launch_number" , MtkSomeAnalytics.currentGameLaunchCount }
		};

        if (action == "painted")
        {
            eventValues.Add("paint_number", currentDrawNumber);

            currentDrawNumber = 0;
        }
        else
        if (action == "paint")
        {
            eventValues.Add("paint_number", currentDrawNumber);
        }

        string eventAnalytics = AnalyticsKey.Create(new AppAnalyticsKey("game", "play").SetStore());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventAnalytics, eventValues);
    }

    /// <summary>
    /// Reports the parental-gate outcome for the no-ads purchase, together with the launch number.
    /// </summary>
    public static void send_purchase_noads(string pgResult)
    {
        Dictionary<string, object> eventValues = new Dictionary<string, object> {
			{ "parental_gate_result" , pgResult },
			{ "game_launch_number" , MtkSomeAnalytics.currentGameLaunchCount }
		};

        string eventAnalytics = AnalyticsKey.Create(new AppAnalyticsKey("purchase", "noads").SetStore());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventAnalytics, eventValues);
    }

    /// <summary>
    /// shown=true marks an ad as shown and starts its timer; false reports the whole seconds since
    /// then and clears the pending ad type.
    /// </summary>
    public static void send_ads_advertising(string adsType, bool shown)
    {
        Dictionary<string, object> eventValues = new Dictionary<string, object> {
			{ "type" , adsType }
		};

        if (shown)
        {
            lastAdsType = adsType;

            eventValues.Add("action", "show");

            adsStartShow = Time.realtimeSinceStartup;
        }
        else
        {
            lastAdsType = null;

            eventValues.Add("action", "returned");
            // Converts to whole seconds by truncation, e.g. 12.8s becomes 12. There is one static
            // start time, so a second show overwrites the first.
            eventValues.Add("time", (int)(Time.realtimeSinceStartup - adsStartShow));
        }

        string eventAnalytics = AnalyticsKey.Create(new AppAnalyticsKey("ads", "advertising").SetStore());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventAnalytics, eventValues);
    }

    void OnApplicationPause(bool pause)
    {
        // Leaving the app mid-drawing reports the count so far without clearing it.
        if (pause && currentDrawNumber > 0)
        {
            send_game_play_event("paint");
        }

        // On resume with an ad still pending, the return is reported, which ends the ad timer.
        if (!pause && lastAdsType != null)
        {
            send_ads_advertising(lastAdsType, false);
        }
    }

    static float adsStartShow = 0;

    void sceneDraw()
    {
        // Called before the fields change, so the previous activity is reported under its own name
        // and duration.
        measureTime();

        currentAction = CurrentAction.draw;
        timeActionStart = Time.realtimeSinceStartup;

        send_game_play_event("draw");
    }

    void scenePlaying()
    {
        measureTime();

        currentAction = CurrentAction.play;
        timeActionStart = Time.realtimeSinceStartup;

        send_game_play_event("play");
    }

    void homeButtonPress()
    {
        measureTime();

        currentAction = CurrentAction.ads_time;
        timeActionStart = Time.realtimeSinceStartup;

        send_game_play_event("go_home");

        // Unlike sceneMain, this also sends for a count of 0, giving "click_exit_0".
        if (currentMiniGameCount <= 5)
        {
            string countGameEvent = AnalyticsKey.Create(new AppAnalyticsKey("Ads", "CountGames").SetStore().MarkAsExperimental());
            GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(countGameEvent, new Dictionary<string, object>
            {
                { "game_play", "click_exit_"+currentMiniGameCount }
            });
        }
    }

    void measureTime()
    {
        if (currentAction == CurrentAction.noone)
        {
            return;
        }

        // For example, a draw started 75 seconds ago is sent as { "draw": "60-90s" }; the key is
        // the enum name.
        float timeCount = Time.realtimeSinceStartup - timeActionStart;

        string time_pattern = "(V)(;:;)(V)";

        switch (currentAction)
        {
            case CurrentAction.draw:
                time_pattern = getTime_draw(timeCount);
                break;

            case CurrentAction.play:
                time_pattern = getTime_play(timeCount);
                break;
            case CurrentAction.ads_time:
                time_pattern = getTime_adstime(timeCount);
                break;
        }

        string timeEvent = AnalyticsKey.Create(new AppAnalyticsKey("GamePlay", "GameTime").SetStore().MarkAsExperimental());
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(timeEvent, new Dictionary<string, object>
        {
            { currentAction.ToString() , time_pattern }
        });
    }

    /// <summary>
    /// Each bound excludes its upper value, so exactly 60 seconds falls in "60-90s", and 240 or
    /// more falls in "every other".
    /// </summary>
    string getTime_draw(float seconds)
    {

        if (seconds < 60)
        {
            return "0-60s";
        }

        if (seconds < 90)
        {
            return "60-90s";
        }

        if (seconds < 120)
        {
            return "90-120s";
        }

        if (seconds < 240)
        {
            return "2min-4min";
        }

        return "every other";
    }

    /// <summary>
    /// For example, 2.5 seconds gives "2-3s"; 60 or more gives "every other".
    /// </summary>
    string getTime_play(float seconds)
    {
        if (seconds < 2)
        {
            return "0-2s";
        }

        if (seconds < 3)
        {
            return "2-3s";
        }

        if (seconds < 5)
        {
            return "3-5s";
        }

        if (seconds < 10)
        {
            return "5-10s";
        }

        if (seconds < 30)
        {
            return "10-30s";
        }

        if (seconds < 60)
        {
            return "30-60s";
        }

        return "every other";
    }

    /// <summary>
    /// For example, 25 seconds gives "20-30s"; 40 or more gives "other".
    /// </summary>
    string getTime_adstime(float seconds)
    {
        if (seconds < 5)
        {
            return "0-5s";
        }

        if (seconds < 10)
        {
            return "5-10s";
        }

        if (seconds < 20)
        {
            return "10-20s";
        }

        if (seconds < 30)
        {
            return "20-30s";
        }
        if (seconds < 40)
        {
            return "30-40s";
        }

        return "other";
    }


    public static string ColorToColor(string name)
    {
        // Keeps the text between the first and second '=', e.g. "color=255,0,0" gives "red". With
        // no '=', the index throws IndexOutOfRangeException, and unknown triples such as "1,2,3"
        // come back unchanged.
        name = name.Split('=')[1];
        switch (name)
        {

            case "166,92,41":
                return "brown";


            case "255,50,170":
                return "pink";


            case "255,0,0":
                return "red";


            case "253,246,18":
                return "yellow";


            case "0,230,0":
                return "green";


            case "0,125,255":
                return "blue";


            case "178,0,178":
                return "viollet";


            case "255,255,255":
                return "white";

            default:
                return name;
        }
    }
}
