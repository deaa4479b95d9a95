/*
 * Blocks a character or color item until the player watches enough rewarded videos, then removes
 * itself. Start first removes the lock if there is no video manager or ads were bought. It then
 * builds the pref keys and unlock mode for its item, and destroys the object if the item is
 * already open through the no-ads key, a zero requirement, a recent unlock still within the lock
 * time, or not being listed as locked. A press pauses the game and either opens an explanation
 * window or asks the video manager for a video; a failed request opens a no-video window instead.
 * A reward arrives through rewardGranted and is handled in Update, which raises the watched count
 * and unlocks the item for the lock time once the count is reached.
 */
using Beldero;
using FullInspector;
using Misalix;
using System;
using UnityEngine;

public class MelroRexLock : BaseBehavior
{
    public enum ObjectType { none, pers, color }
    public enum Pers { skelet, bat, ghost, pumpkin, monster, spider }
    public enum Colors { brown, pink, red, yellow, green, blue, violet, white }

    [InspectorCategory("Lock")] public ObjectType objectType;
    [InspectorCategory("Lock"), InspectorShowIf("isPers")] public Pers pers;
    [InspectorCategory("Lock"), InspectorShowIf("isColor")] public Colors color;
    /// <summary>
    /// Compared against the stored inclusive start,end range of locked color indices.
    /// </summary>
    [InspectorCategory("Lock"), InspectorShowIf("isColor")] public int colorIndex;
    private bool isPers { get { return objectType == ObjectType.pers; } }
    private bool isColor { get { return objectType == ObjectType.color; } }

    /// <summary>
    /// Shared by all locks: set when a press or a no-video window pauses the game, and cleared by
    /// the close and watched callbacks.
    /// </summary>
    public static bool gamePaused { get; private set; }
    /// <summary>
    /// Static, so only one explanation window is tracked across all locks; the no-video window is
    /// never stored here.
    /// </summary>
    public static MelroRexWindowControll windowScript { get; private set; }
    private bool showWindow;

    private Transform canvasTransform;

    private const string pathForAdsExplanation = "UI/MelroRexExplanation";
    private const string pathForAdsNoVideo = "UI/MelroRexNoVideo";
    private const long TicksToMinutes = TimeSpan.TicksPerMinute;

    void Start()
    {
        // Without a video manager nothing can unlock the item, so the lock removes itself, just as
        // it does after the no-ads purchase.
        if (MyAdsVideoManager.instance == null || MelroRexGlobalController.adsBuyed)
        {
            Destroy(gameObject);
            return;
        }

        // Unsubscribed in OnDestroy, because the manager can outlive this lock.
        MyAdsVideoManager.instance.UnlockItem += OnUnlockItem;

        if (objectType == ObjectType.color)
        {
            // Color locks keep no mesh of their own; instead, the locks at the ends of the range
            // hand their parent renderers to ColorLockerImage in iUnlock.
            Destroy(GetComponent<MeshRenderer>());
            Destroy(GetComponent<MeshFilter>());
        }

        int i = 1;
        // The start value is 1, so the explanation window is on unless the pref holds another
        // value.
        MgLocalPrefs.instance.GetInt("AdsShowWindow", ref i);
        showWindow = i == 1;

        if (objectType == ObjectType.pers)
        {
            keyCheckCount = "AdsWachedCount_Pers";
            keyUnlockCount = "AdsUnlockCountPers";
            myName = pers.ToString();
            MgLocalPrefs.instance.GetInt("AdsLockedTimePers", ref lockedTime);
        }
        else
        {
            keyCheckCount = "AdsWachedCount_Colors";
            keyUnlockCount = "AdsUnlockCountColors";
            myName = color.ToString();
            MgLocalPrefs.instance.GetInt("AdsLockedTimeColors", ref lockedTime);
        }

        // Mode 0 counts videos per item and mode 1 per type; colors always use mode 1.
        unlockMode = 0;

        if (objectType == ObjectType.pers)
            MgLocalPrefs.instance.GetInt("AdsUnlockModePers", ref unlockMode);
        else
            unlockMode = 1;

        if (unlockMode == 0)
        {
            // In per-item mode a pers named ghost counts under "AdsWachedCount_Pers_ghost".
            keyCheckCount += "_" + myName;
        }

        // Runs after the keys and mode are set because iUnlock reads them. Destroy takes effect at
        // the end of the frame, so the lines below still run.
        if (iUnlock())
        {
            Destroy(this.gameObject);
        }
        else
        {
            // A locked item needs an object named CanvasForAdsWindow to parent its windows; if
            // none exists, Find returns null and .transform throws.
            canvasTransform = GameObject.Find("CanvasForAdsWindow").transform;
        }

        eventRewardName = AnalyticsKey.Create(new AppAnalyticsKey("Ads", "Reward").SetStore().MarkAsExperimental());

        lockedItemName = (objectType == ObjectType.pers)
                ? "RewardPers"
                : "RewardPencil";

        if (unlockMode == 0)
        {
            // In per-item mode the item's name appears in analytics, for example "RewardPers_bat".
            lockedItemName += "_" + myName;
        }
    }

    public int getNeedCount()
    {
        int needCount = 0;

        MgLocalPrefs.instance.GetInt(keyUnlockCount, ref needCount);

        return needCount;
    }

    public int getCurrentCount()
    {
        int currentCount = 0;

        MgLocalPrefs.instance.GetInt(keyCheckCount, ref currentCount);

        return currentCount;
    }

    /// <summary>
    /// Returns true when the item needs no lock. The checks run in order and the first one that
    /// passes wins.
    /// </summary>
    private bool iUnlock()
    {
        if (MgLocalPrefs.instance.HasKey("AdsNoAds"))
            return true;

        if (getNeedCount() == 0)
            return true;

        // For example, "AdsTime_pers_ghost" in per-item mode, or "AdsTime_color" in per-type mode.
        var keyUnlockTime = "AdsTime_" + objectType.ToString();
        if (unlockMode == 0)
            keyUnlockTime += "_" + myName;

        if (MgLocalPrefs.instance.HasKey(keyUnlockTime))
        {
            var lastWatched = 0;
            MgLocalPrefs.instance.GetInt(keyUnlockTime, ref lastWatched);
            // Time is kept as whole minutes. With lockedTime 60 and an unlock at minute M, minute
            // M+60 still counts as open; at M+61 the key is deleted and the checks below decide.
            var now = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute);

            if ((now - lastWatched) <= lockedTime)
            {
                return true;
            }
            else
            {
                MgLocalPrefs.instance.DeleteKey(keyUnlockTime);
                MgLocalPrefs.instance.Save();
            }
        }

        var readStrings = string.Empty;

        if (objectType == ObjectType.pers)
        {
            MgLocalPrefs.instance.GetValue("AdsLockedPers", ref readStrings);

            // A pers is locked only if its enum name appears exactly in the comma list.
            if (!System.Linq.Enumerable.Contains(readStrings.Split(','), myName))
                return true;
        }
        else
        {
            MgLocalPrefs.instance.GetValue("AdsLockedColors", ref readStrings);
            var blockedColors = readStrings.Split(',');

            // The pref must hold at least two comma-separated integers, otherwise indexing or
            // int.Parse throws. The range is inclusive: "2,5" locks indices 2 to 5 and leaves 1
            // and 6 open.
            var start = int.Parse(blockedColors[0]);
            var end = int.Parse(blockedColors[1]);

            if (colorIndex < start || colorIndex > end)
                return true;

            // A single-index range such as "3,3" sets both top and bot from the same lock.
            if (colorIndex == start)
            {
                ColorLockerImage.instance.top = transform.parent.gameObject.GetComponent<Renderer>();
            }
            if (colorIndex == end)
            {
                ColorLockerImage.instance.bot = transform.parent.gameObject.GetComponent<Renderer>();
            }
        }

        return false;
    }

    public void startWatch()
    {
        if (MyAdsVideoManager.instance == null)
            return;

        // A false result means no video was shown. The no-video window then replaces any open
        // explanation window, and the game stays paused.
        if (!MyAdsVideoManager.instance.Show(this))
        {
            GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventRewardName, new System.Collections.Generic.Dictionary<string, object>
            {
                {lockedItemName, "no_internet_icon"}
            });

            StartCoroutine(MgCoroutineHelper.WaitThenCallback(objectType == ObjectType.color ? 0.1f : 0, () =>
            {
                if (windowScript != null)
                {
                    Destroy(windowScript.gameObject);
                    adsWindowClosed();
                }

                PAUSE_GAME();

                var go = (GameObject)Instantiate(Resources.Load(pathForAdsNoVideo), canvasTransform);

                go.GetComponent<MelroRexWindowControll>().Init(this);
            }));
        }
        else
        {
            GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventRewardName, new System.Collections.Generic.Dictionary<string, object>
            {
                {lockedItemName, "ads_show"}
            });
        }
    }

    void Update()
    {
        // A reward signalled through rewardGranted is handled here on the next frame.
        if (rewardGranted)
        {
            rewardGranted = false;
            rewardGrantedAction();
        }

        // Counts frames after a close without reward: adsWatched sets it to 0 and each frame adds
        // one, so "ads_close" is sent at 5. A reward handled earlier in this method sets it back
        // to 5 and cancels the send.
        if (needSendBadClose < 5)
        {
            ++needSendBadClose;
            if (needSendBadClose == 5)
            {
                GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventRewardName, new System.Collections.Generic.Dictionary<string, object>
                {
                    {lockedItemName, "ads_close"}
                });
            }
        }
    }

    private string eventRewardName;
    private string lockedItemName;

    /// <summary>
    /// 5 means no close is pending.
    /// </summary>
    private int needSendBadClose = 5;

    private void rewardGrantedAction()
    {
        // A reward after its close cancels the pending bad close; before it, it marks that close.
        rewardWasGranted = needSendBadClose >= 5;
        needSendBadClose = 5;

        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventRewardName, new System.Collections.Generic.Dictionary<string, object>
        {
            {lockedItemName, "reward_granted"}
        });

        var currentCount = 0;
        MgLocalPrefs.instance.GetInt(keyCheckCount, ref currentCount);

        currentCount += 1;

        MgLocalPrefs.instance.SetInt(keyCheckCount, currentCount);
        // Saved at once, so progress survives a restart.
        MgLocalPrefs.instance.Save();

        // Example: with a need of 3 and a count of 2 before this video, the count becomes 3 and
        // the item unlocks.
        if (currentCount >= getNeedCount())
        {
            GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventRewardName, new System.Collections.Generic.Dictionary<string, object>
            {
                {lockedItemName, "unlocked"}
            });

            if (windowScript != null)
            {
                Destroy(windowScript.gameObject);
                adsWindowClosed();
            }

            var keyUnlockTime = "AdsTime_" + objectType.ToString();
            if (unlockMode == 0)
                keyUnlockTime += "_" + myName;

            var now = (int)(DateTime.Now.Ticks / TimeSpan.TicksPerMinute);
            // Starts the lock-time window that iUnlock checks on later loads.
            MgLocalPrefs.instance.SetInt(keyUnlockTime, now);

            if (objectType == ObjectType.color)
            {
                Destroy(ColorLockerImage.instance.gameObject);
            }

            // Per-type mode fires the event, so each subscribed lock of this type, this one
            // included, destroys itself through OnUnlockItem; per-item mode removes only this
            // lock.
            if (unlockMode == 1)
                MyAdsVideoManager.instance.UnlockItem(objectType);
            else
                Destroy(gameObject);

            // The count is reset so that counting starts from zero again once the unlock period
            // expires.
            MgLocalPrefs.instance.SetInt(keyCheckCount, 0);
            MgLocalPrefs.instance.Save();
        }
        else if (windowScript != null)
        {
            // While the count is still short, the open window refreshes its display.
            windowScript.UpdateData();
        }
    }

    /// <summary>
    /// Called when a video ends. If the reward came first, its mark is cleared; otherwise the
    /// bad-close countdown starts. The game resumes here only if no explanation window is open.
    /// </summary>
    public void adsWatched()
    {
        if (rewardWasGranted)
            rewardWasGranted = false;
        else
            needSendBadClose = 0;

        if (!windowScript)
            RESUME_GAME();
    }

    public void noInternetWinowClosed()
    {
        if (!windowScript)
            RESUME_GAME();
    }

    public bool rewardGranted = false;
    private bool rewardWasGranted = false;

    public void press()
    {
        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventRewardName, new System.Collections.Generic.Dictionary<string, object>
        {
            {lockedItemName, "click"}
        });

        PAUSE_GAME();

        if (showWindow)
        {
            // Color locks open the window after 0.5 seconds; without a window, the video is
            // requested at once.
            StartCoroutine(MgCoroutineHelper.WaitThenCallback(objectType == ObjectType.color ? 0.5f : 0, () =>
            {
                var go = (GameObject)Instantiate(Resources.Load(pathForAdsExplanation), canvasTransform);

                windowScript = go.GetComponent<MelroRexWindowControll>();
                windowScript.Init(this);
            }));
        }
        else
        {
            startWatch();
        }
    }

    /// <summary>
    /// Called on window close, and by this class before replacing the window or after an unlock.
    /// Clearing the shared reference keeps a null windowScript meaning no window is open.
    /// </summary>
    public void adsWindowClosed()
    {
        windowScript = null;

        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(eventRewardName, new System.Collections.Generic.Dictionary<string, object>
        {
            {lockedItemName, "window_closed"}
        });

        RESUME_GAME();
    }

    void PAUSE_GAME()
    {
        gamePaused = true;
    }

    void RESUME_GAME()
    {
        gamePaused = false;
    }

    void OnUnlockItem(ObjectType objectType)
    {
        if (objectType == this.objectType)
            Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (MyAdsVideoManager.instance != null)
            MyAdsVideoManager.instance.UnlockItem -= OnUnlockItem;
    }

    /// <summary>
    /// 0 means per item and 1 means per type.
    /// </summary>
    private int unlockMode;
    /// <summary>
    /// Minutes an unlock lasts, read from the type's locked-time pref.
    /// </summary>
    private int lockedTime;
    private string myName;
    private string keyCheckCount;
    private string keyUnlockCount;
}
