/*
 * Tracks launch count, minutes since first launch and total play time in minutes, persisted
 * through MgLocalPrefs. Awake loads and updates the stored values. OnApplicationPause restarts the
 * session timer on resume. On pause it folds the current session's minutes into the stored total.
 */
using System;
using UnityEngine;

public class MtkSomeAnalytics : MonoBehaviour
{
    public const long TicksToMinutes = TimeSpan.TicksPerMinute;

    private const string KEY_CURRENT_GAME_LAUNCH_COUNT = "CurrentGameLaunchCount";
    private const string KEY_TIME_FIRST_LAUNCH_IN_MINUTES = "TimeFristLaunchInMinutes";
    private const string KEY_TOTAL_GAME_TIME_IN_MINUTES = "TotalGameTimeInMinutes";

    public static int currentGameLaunchCount { get; private set; }

    public static int timeFirstLaunchInMinutes { get; private set; }
    public static int timeAfterFirstLaunchInMinutes
    {
        get
        {
            // Minutes are counted from DateTime's zero point. The result is about a billion
            // minutes, which fits in an int.
            return (int)(DateTime.Now.Ticks / TicksToMinutes) - timeFirstLaunchInMinutes;
        }
    }

    private static int _totalGameTimeInMinutes;
    public static int totalGameTimeInMinutes
    {
        get
        {
            // Stored total plus whole minutes of the running session. Integer division drops the
            // partial minute, so a 90 second session adds 1.
            return (int)((DateTime.Now.Ticks - timeSessionsStart) / TicksToMinutes) + _totalGameTimeInMinutes;
        }
    }
    private static long timeSessionsStart;

    private void Awake()
    {
        GameObject.DontDestroyOnLoad(gameObject);

        // storedValue stays 0 when no stored count exists, so the first launch counts as 1.
        int storedValue = 0;
        MgLocalPrefs.instance.GetInt(KEY_CURRENT_GAME_LAUNCH_COUNT, ref storedValue);
        currentGameLaunchCount = storedValue + 1;
        MgLocalPrefs.instance.SetInt(KEY_CURRENT_GAME_LAUNCH_COUNT, currentGameLaunchCount);

        // The first-launch minute is stored only once, when no value exists yet. Later launches
        // read it back.
        if (MgLocalPrefs.instance.GetInt(KEY_TIME_FIRST_LAUNCH_IN_MINUTES, ref storedValue))
        {
            timeFirstLaunchInMinutes = storedValue;
        } else 
        {
            timeFirstLaunchInMinutes = (int)(DateTime.Now.Ticks / TicksToMinutes);
            MgLocalPrefs.instance.SetInt(KEY_TIME_FIRST_LAUNCH_IN_MINUTES, timeFirstLaunchInMinutes);
        }


        // Reset so a missing total starts at 0 rather than reusing the previous read.
        storedValue = 0;
        MgLocalPrefs.instance.GetInt(KEY_TOTAL_GAME_TIME_IN_MINUTES, ref storedValue);
        _totalGameTimeInMinutes = storedValue;
        timeSessionsStart = DateTime.Now.Ticks;

        MgLocalPrefs.instance.Save(true);
    }

    private void OnApplicationPause (bool pause)
    {
        if(!pause)
        {
            timeSessionsStart = DateTime.Now.Ticks;
        } 
        else
        {
            // The fold-in uses the timer restarted on resume, so each session's minutes are added
            // once.
            _totalGameTimeInMinutes = totalGameTimeInMinutes;
            MgLocalPrefs.instance.SetInt(KEY_TOTAL_GAME_TIME_IN_MINUTES, _totalGameTimeInMinutes);
            MgLocalPrefs.instance.Save(true);
        }
    }
}
