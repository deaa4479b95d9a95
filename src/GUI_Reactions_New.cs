/*
 * Drives the on-screen controls of the drawing scene. Each frame it takes the widget under the
 * mouse, splits its name at ':' and '=' into an action and a parameter, and dispatches to colour
 * selection, the prev/next sequence arrows, home, cheat and mini-game replay handlers. Start walks
 * the SpriteGUIController hierarchy once and stores the colour widgets, the arrows and an optional
 * random-colour swirl in fields that Update and the selection helpers share. A chosen colour
 * becomes ContourAnalyzisSettings marker colour or eraser mode through ParseColor, and the swirl
 * draws from a pool of colours without repeats until the pool is spent. Going home runs through
 * rating-prompt counters kept in PlayerPrefs, then fades out, logs analytics, may show an
 * interstitial and loads level 2 after a delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Beldero.Utils;
using Mage;
using Mage.Analytics;
using Mage.Effects;

[MonoBehaviourSingleton (OnlyActive = true)]
public class GUI_Reactions_New : MonoBehaviourSingleton <GUI_Reactions_New> { 

    /// <summary>
    /// Minimum seconds between accepted prev/next presses; one shared window covers both arrows.
    /// </summary>
    public float ArrowRefractoryTime;
    /// <summary>
    /// Earliest Time.time at which the next arrow press is accepted; a press must land strictly
    /// after it.
    /// </summary>
    float ArrowRefractoryTime_Next;

    /// <summary>
    /// Target ExtraScale for the highlighted colour widget; every other colour widget eases back to
    /// 1.
    /// </summary>
    public float ColorSizeSelected = 1.3f;
    /// <summary>
    /// Per-second rate fed to the scale lerp in Update; the worked numbers are there.
    /// </summary>
    public float ColorSizeRate = 12.0f;

    public bool HideCheatButton;

    SpriteGUIWidget screenshot_widget;
    SpriteGUIWidget.CollisionModes screenshot_collision;
    GameObject screenshot_widget_off;

    public AudioClip Sound_Home;
    public AudioClip Sound_Photo;
    public AudioClip Sound_Replay;
    public AudioClip Sound_PrevNext;
    public AudioClip Sound_RandomColor;
    public AudioClip Sound_Color;
    public AudioClip Sound_Eraser;

    Screenshotter screenshotter;
    ScreenFader scene_fader;

	/// <summary>
	/// Colour widgets found in Start, sorted by name. Their list index sets their base z order, and
	/// Update animates their scale.
	/// </summary>
	List <WidgetWobbleReaction> color_wobbles = new List <WidgetWobbleReaction> ();
	WidgetWobbleReaction color_wobble_active = null;
    WidgetWobbleReaction last_selected_noneraser = null;

    public ParticleSystem random_emitter;
	WidgetSwirlReaction random_color_swirl;
    /// <summary>
    /// Pool the swirl draws from: the swirl's own ':color=' children, or, when it has none, the
    /// plain colour widgets.
    /// </summary>
    List <GameObject> random_colors = new List <GameObject> ();
    bool use_wobbles_as_random_colors;
    bool random_color_visible;
    /// <summary>
    /// Index of the last pool pick. It is kept after unselect so the next round can avoid repeating
    /// it, and it is -1 before the first pick.
    /// </summary>
    int random_color_id = -1;
    /// <summary>
    /// Index of the pick currently highlighted; reset to -1 whenever UnselectRandomColor runs.
    /// </summary>
    int random_color_id_active = -1;
    /// <summary>
    /// One flag per pool slot marking colours already drawn this round; allocated at the first pick
    /// with the pool size at that time.
    /// </summary>
    bool[] random_color_used;

    /// <summary>
    /// Counts eraser selections in a row; every other ParseColor branch resets it to 0.
    /// </summary>
    int eraser_select_counter;

    /// <summary>
    /// Rendered-frame number after which Update reselects the last crayon; -1 means nothing is
    /// pending.
    /// </summary>
    int trigger_random_color_allowed = -1;

	WidgetWobbleReaction WobblePrev,WobbleNext;
	GameObject ArrowPrev, ArrowPrevOff;
	GameObject ArrowNext, ArrowNextOff;
    /// <summary>
    /// Shows an arrow as enabled or disabled by toggling the arrow's renderer against its 'off'
    /// child. An arrow without such a child is left untouched and keeps whatever it showed before.
    /// </summary>
    void SetArrowState (GameObject arrow, GameObject arrow_off, bool state, bool force = false)
    {
        if (arrow_off != null) {
            arrow_off.SetActive (!state);
            arrow.GetComponent <Renderer>().enabled = state;
        }
    }
    
    /// <summary>
    /// Handler for ScenarioStages.GuiReactionTriggerNext, subscribed in Awake. It only plays the
    /// next arrow's wobble and sound and does not advance the sequence. Nothing happens when no
    /// instance exists.
    /// </summary>
    public static void TriggerButton_Next ()
    {
        if (Instance != null) {
            WidgetWobbleReaction move_next = Instance.ArrowNext.GetComponent <WidgetWobbleReaction> ();
            move_next.TriggerReaction ();
            ScenarioUtils.PlaySound (Instance.Sound_PrevNext);
        }
    }

    void Start ()
    {
        var color_settings = ContourAnalyzisSettings.Instance;
        // The walk covers the whole SpriteGUIController tree. Names are tested in order, so a
        // ':color=' widget is never treated as an arrow, home or cheat widget.
        ObjectUtils.WalkHierarchy (MonoBehaviourSingleton <SpriteGUIController>.Instance.transform, child => {
            string child_name = child.name;
            if (child_name.Contains (":color=")) {
                if (child_name.EndsWith ("random")) {
                    random_color_swirl = child.GetComponent <WidgetSwirlReaction> ();
                    // The swirl's ':color=' children are hidden here and become the pool;
                    // SelectRandomColor shows one at a time.
                    foreach (Transform tch in child) {
                        if (!tch.name.Contains (":color=")) continue;
                        tch.gameObject.SetActive (false);
                        random_colors.Add (tch.gameObject);
                    }
                }
                WidgetWobbleReaction wobble = child.GetComponent <WidgetWobbleReaction> ();
                if (wobble != null) {
					color_wobbles.Add (wobble);
                }
            } else if (child_name.EndsWith (":prev")) {
				ArrowPrev = child.gameObject;
                // The first child, when present, is the greyed 'off' image that SetArrowState
                // swaps in.
                if (child.childCount > 0) {
                    ArrowPrevOff = child.GetChild(0).gameObject;
                }
				WobblePrev = ArrowPrev.GetComponent <WidgetWobbleReaction> ();
            } else if (child_name.EndsWith (":next")) {
				ArrowNext = child.gameObject;
                if (child.childCount > 0) {
                    ArrowNextOff = child.GetChild(0).gameObject;
                }
				WobbleNext = ArrowNext.GetComponent <WidgetWobbleReaction> ();
            } else if (child_name.EndsWith (":home")) {
                var home = child.GetComponent <WidgetWobbleReaction> ();
            } else if (child_name.EndsWith (":cheat")) {
                var cheat = child.GetComponent <WidgetWobbleReaction> ();
                // With HideCheatButton set, the cheat widget is removed, so its 'cheat' action can
                // no longer be clicked.
                if (HideCheatButton)
                    ObjectUtils.Dispose(child);
            }
        }, true);

        // Sort wobbles by color and fixate it's z order.
        color_wobbles.Sort ((WidgetWobbleReaction wobble0, WidgetWobbleReaction wobble1) => {
            // string.Compare is culture-sensitive here. The resulting order fixes each widget's
            // base z in UpdateColorWobblesZOrder.
            return string.Compare (wobble0.name, wobble1.name);
        });
        // Prioritize color wobbles over other widgets.
        // Otherwise it'll be a struggle to select desired color if another widget overlaps with it.
        UpdateColorWobblesZOrder ();

        // With no dedicated pool children, every colour widget except the eraser and the swirl
        // joins the pool. A pick is then shown by scale and z order instead of by activating a
        // hidden object.
        if (random_colors.Count == 0) {
            use_wobbles_as_random_colors = true;
            foreach (var wobble in color_wobbles) {
                // Ignore eraser widget.
                if (wobble.name.EndsWith ("eraser")) continue;
                if (wobble.name.EndsWith ("random")) continue;
                random_colors.Add (wobble.gameObject);
            }
        }

        if (color_settings != null) {
			// Starts from a white marker with alpha 0 and plays no sound. The leading ':' gives an
			// empty action and '255,255,255,0' as the parameter, so the four-part colour branch
			// runs.
			ParseColor (":=255,255,255,0", false);
			// When a swirl exists it is selected first. The random colour itself is applied only
			// when the swirl's reaction ends.
			if (random_color_swirl != null)
				SelectColor (random_color_swirl.GetComponent <WidgetWobbleReaction> ());
        }

        // Both arrows start disabled; Update recomputes them from the draw stage every frame.
        SetArrowState (ArrowPrev, ArrowPrevOff, false, true);
        SetArrowState (ArrowNext, ArrowNextOff, false, true);

        SetScreenshotActive (true);
        screenshotter = SceneObjects.FirstComponent <Screenshotter> (true, true);
        scene_fader = SceneObjects.FirstComponent <ScreenFader> (true, true);
    }
    /// <summary>
    /// Turns the screenshot widget on by restoring its stored collision mode and swapping renderers
    /// with its 'off' image, or off by clearing collision. A request to enable becomes a disable
    /// while a screenshot is still encoding, and Update retries each frame until encoding is idle.
    /// </summary>
    void SetScreenshotActive(bool state){
        if (screenshot_widget == null) return;
        state &= Screenshotter.ScreenshotEncodingState == Screenshotter.State.None;
        if (state) {
            screenshot_widget.CollisionMode = screenshot_collision;
            screenshot_widget.GetComponent <Renderer>().enabled = true;
            if (screenshot_widget_off != null) {
                screenshot_widget_off.GetComponent <Renderer>().enabled = false;
            }
        } else {
            screenshot_widget.CollisionMode = SpriteGUIWidget.CollisionModes.None;
            screenshot_widget.GetComponent <Renderer>().enabled = false;
            if (screenshot_widget_off != null) {
                screenshot_widget_off.GetComponent <Renderer>().enabled = true;
            }
        }
    }
	/// <summary>
	/// True only when the active colour widget is the random swirl; false on a screen without one.
	/// </summary>
	private bool random_selector_is_active
	{
		get
		{
			if (color_wobble_active == null || random_color_swirl == null)
				return false;
			return color_wobble_active.gameObject == random_color_swirl.gameObject;
		}
	}
    /// <summary>
    /// Hooks the static next-trigger and three Messenger events, and OnDestroy removes all four.
    /// The ads controller is marked DontDestroyOnLoad so it outlives the level load done by
    /// home_now.
    /// </summary>
    void Awake ()
    {
        ScenarioStages.GuiReactionTriggerNext += TriggerButton_Next;
		_instADS = MonoSingleton <ADS_Controller>.Instance;
		DontDestroyOnLoad (_instADS);
        Messenger.AddListener("Esc_Button_Home", homeButton);
        Messenger.AddListener("Rate_App_Close", home_now);
        Messenger.AddListener("mg_pgSuccess", home_now);
    }
	private ADS_Controller _instADS;
	
	public GameObject Rate_App_Menu;
	/// <summary>
	/// Places the rating menu under UIContainer, 15 units in front of the main camera, and scales
	/// it by orthographicSize / 768, so a size of 384 halves it; z is squashed to 0.1. It then
	/// resets the 'Chancer' count, dims the GUI to grey and sets the canvas queue to -1, which
	/// Unity reads as the shader's own queue. Closing the menu sends 'Rate_App_Close', which calls
	/// home_now and restores white.
	/// </summary>
	void ShowRate ()
	{
		GameObject fon = GameObject.Find ("UIContainer");
		GameObject menu = Instantiate (Rate_App_Menu);
		menu.transform.parent = fon.transform;
		Camera cam = Camera.main;
		menu.transform.position = cam.transform.position + Vector3.forward * 15f;
		var sc = menu.transform.localScale;
		sc *= (cam.orthographicSize / 768.0f);
		sc.z = 0.1f;
		menu.transform.localScale = sc;
		PlayerPrefs.SetInt ("Chancer", 0);
        setGUIColor (new Color(0.3f,0.3f,0.3f,1));
        setRendererQUEUE(-1);
    }
	void ShowADS()
	{
	}

	/// <summary>
	/// Decides whether going home first shows the rating menu. That is possible only after the
	/// drawing has ended and while the review key is absent or not above 0. A positive 'FirstRate'
	/// counts down once per press: starting at 3, the first two presses go home and the third shows
	/// the menu and stores 0. After that, 'Chancer' counts presses up to 'ViewRate' (default 4),
	/// and ShowRate resets it, so every fourth press shows the menu.
	/// </summary>
	void homeButton ()
    {
		string review_key = "rennovia_Review";
		bool not_review = !(PlayerPrefs.HasKey( review_key ) && PlayerPrefs.GetInt( review_key ) > 0);
		bool end_draw = ScenarioPlayer.GetBoolVar("[enddraw]", false, false);
		if (end_draw && not_review){
			int first_rate = PlayerPrefs.GetInt("FirstRate");
			if (first_rate > 0){
				if (first_rate-1 == 0){
					PlayerPrefs.SetInt("FirstRate", 0);
					ShowRate();
				}else{
					PlayerPrefs.SetInt("FirstRate", first_rate-1);
					home_now();
				}
			}else{
				if (PlayerPrefs.HasKey("Chancer")){
					PlayerPrefs.SetInt("Chancer", (PlayerPrefs.GetInt("Chancer") + 1));
				}else{ 
					PlayerPrefs.SetInt("Chancer", 1);
				}
				if (PlayerPrefs.GetInt("Chancer") >= PlayerPrefs.GetInt("ViewRate",4))
				{
					ShowRate();
				}else{
					home_now();
				}
			}
		}
		else
		{
			home_now();
		}
    }

    /// <summary>
    /// Tints every MeshRenderer under guiElements_parent. Renderer.material gives each renderer its
    /// own material instance, so the shared asset is not changed.
    /// </summary>
    void setGUIColor(Color c){
        MeshRenderer[] r = guiElements_parent.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer item in r){
            item.material.color = c;
        }
    }

    /// <summary>
    /// Finds the canvas and drawing-zone objects by name and sets the render queue on their
    /// materials. Either may be absent, and only the zone's own renderer is changed, not its
    /// children.
    /// </summary>
    void setRendererQUEUE(int queue){
        GameObject go = GameObject.Find("CanvasCoordSystem");
        GameObject zone = GameObject.Find("<DrawingZone>");
        if (go)
        {
            MeshRenderer[] r = go.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer item in r)
            {
                item.material.renderQueue = queue;
            }
        }
        if (zone)
        {
            Debug.Log(zone.GetComponent<MeshRenderer>().material.renderQueue);
            zone.GetComponent<MeshRenderer>().material.renderQueue = queue;
        }
    }
	/// <summary>
	/// Leaves for the home level. __unlock_home stays false until the delayed load, so further
	/// calls do nothing meanwhile. The analytics key is 'PersClickWithAds' or 'PersClick', prefixed
	/// with '1_' on the first game launch.
	/// </summary>
	void home_now ()
	{
	    if (__unlock_home) {
    		Messenger.Broadcast ("homeButtonPress");
    		__unlock_home = false;
    		var player = SceneObjects.FirstComponent<ScenarioPlayer> (false, true);
    		if (player)
    		    player.enabled = false;
    		ScenarioUtils.PlaySound (Sound_Home);
    		ScenarioStages.Stage_Draw.OnLevelWasLoaded ();
    		setGUIColor (Color.white);
    		MgScreenFaderController.Run (CyreDorFadingMode.OutContinued, 2.5f);
    		blockingEsc = true;
            var key = SomeAnalytics.interstitialMustBeShowShit ? "PersClickWithAds" : "PersClick";
            if (MtkSomeAnalytics.currentGameLaunchCount == 1)
                key = "1_" + key;
            key = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", key).SetStore().MarkAsExperimental());
            GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(key,
                new Dictionary<string, object> { { SomeAnalytics.lastPers, "exit" } });

            // The interstitial shows only when the manager exists and 'AdsInterpageType' reads as
            // 0; inter starts at 0 before the read.
            if (AdsIntersTitleManager.instance != null)
            {
                int inter = 0;
                MgLocalPrefs.instance.GetInt("AdsInterpageType", ref inter);
                if(inter == 0)
                    AdsIntersTitleManager.instance.Show();
            }

            // The 3 s wait outlasts the 2.5 s fade, so the level loads after the screen has faded.
            // The same callback re-opens home and clears blockingEsc.
            StartCoroutine(MgCoroutineHelper.WaitThenCallback(3.0f, () =>
            {
                Resources.UnloadUnusedAssets();
                __unlock_home = true;
                Application.LoadLevel(2);
                blockingEsc = false;
            }));
        }
    }

    /// <summary>
    /// Root whose renderers setGUIColor tints.
    /// </summary>
    public GameObject guiElements_parent;
    /// <summary>
    /// Set true by home_now and cleared in the callback that loads the level.
    /// </summary>
    public static bool blockingEsc = false;
    /// <summary>
    /// Debounce shared by home_now and the 'arrow' widget; each clears it and restores it from a
    /// delayed callback.
    /// </summary>
    bool __unlock_home = true;
    /// <summary>
    /// Debounce for the 'drawing' and 'dancing' replays, cleared for 2 s after each accepted press.
    /// </summary>
    public bool __unlock_mode = true;
	/// <summary>
	/// Removes each Messenger listener only when its event is still in the event table, then
	/// unsubscribes the static next-trigger.
	/// </summary>
	void OnDestroy()
    {
        if (Messenger.eventTable.ContainsKey("Esc_Button_Home"))
        {
            Messenger.RemoveListener("Esc_Button_Home", homeButton);
        }
        if (Messenger.eventTable.ContainsKey("Rate_App_Close"))
        {
            Messenger.RemoveListener("Rate_App_Close", home_now);
        }
        if (Messenger.eventTable.ContainsKey("mg_pgSuccess"))
        {
            Messenger.RemoveListener("mg_pgSuccess", home_now);
        }
		ScenarioStages.GuiReactionTriggerNext -= TriggerButton_Next;
	}
    /// <summary>
    /// Per-frame work, skipped entirely while MelroRexLock.gamePaused is set: the pending reselect,
    /// screenshot and particle state, arrow state, click dispatch, random-colour rounds and the
    /// highlight scale.
    /// </summary>
    void Update ()
    {
        if (MelroRexLock.gamePaused)
            return;

        var color_settings = ContourAnalyzisSettings.Instance;

        // Delayed by two rendered frames after the draw stage raises its flag (checked below). When
        // the delay ends, it reselects the last non-eraser colour, and re-spins the swirl if that
        // colour was the random selector.
        if (trigger_random_color_allowed > 0 && Time.renderedFrameCount > trigger_random_color_allowed) {
            trigger_random_color_allowed = -1;
			SelectColor (last_selected_noneraser);
            if (random_selector_is_active)
				random_color_swirl.TriggerReaction ();
        }
        if (ScenarioStages.Stage_Draw.trigger_random_color) {
            // A value of -1 means no reselect is pending. The check above requires a value above 0.
            trigger_random_color_allowed = Time.renderedFrameCount + 2;
            ScenarioStages.Stage_Draw.trigger_random_color = false;
        }

        // Re-enables the screenshot widget once it has been disabled and encoding has finished.
        if (screenshot_widget != null
            && screenshot_widget.CollisionMode == SpriteGUIWidget.CollisionModes.None
            && Screenshotter.ScreenshotEncodingState == Screenshotter.State.None) {
            SetScreenshotActive (true);
        }

        // Particles play only while the swirl is spinning.
        if (random_emitter != null) {
            if (random_color_swirl.IsReacting && !random_emitter.isPlaying)
                random_emitter.Play ();
            else if (!random_color_swirl.IsReacting && random_emitter.isPlaying)
                random_emitter.Stop ();
        }

        // During a transition both arrows count as impossible. They are drawn off, their wobbles
        // are locked and clicks on them are ignored.
        bool IsTransitionary = ScenarioStages.Stage_Draw.IsTransitionaryState;
        bool PrevIsPossible = ScenarioStages.Stage_Draw.PrevIsPossible;
        bool NextIsPossible = ScenarioStages.Stage_Draw.NextIsPossible;
        PrevIsPossible &= !IsTransitionary;
        NextIsPossible &= !IsTransitionary;
        SetArrowState (ArrowPrev, ArrowPrevOff, PrevIsPossible);
        SetArrowState (ArrowNext, ArrowNextOff, NextIsPossible);
        if (WobblePrev != null) WobblePrev.Locked = !PrevIsPossible;
        if (WobbleNext != null) WobbleNext.Locked = !NextIsPossible;

        var mouse = MonoBehaviourSingleton <MouseEmulator> .Instance;
        var gui_widget = MonoBehaviourSingleton <SpriteGUIController> .Instance.WidgetUnderMouse;
        // Only the press frame of the primary button counts, so holding the button does not repeat
        // an action.
        if (gui_widget != null && mouse.GetButtonDown (0))
        {
            
            string widget_name = gui_widget.name;
            
            // Names follow '<prefix>:<action>=<param>'. For 'btn:color=255,0,0', action becomes
            // 'color' and color_param '255,0,0'. For 'x:home' there is no '=', so action stays
            // 'home' and color_param is empty. A name without ':' gives an empty action and
            // matches no case.
            string action = SplitStr (ref widget_name, ":");
			string color_param = SplitStr (ref action, "=");
			WidgetWobbleReaction color_wobble = gui_widget.GetComponent <WidgetWobbleReaction> ();
			
            switch (action)
            {
                case "color":
                    if (color_settings != null)
                    {
                        // A locked colour carries a MelroRexLock child. Pressing it calls press()
                        // on that lock instead of selecting the colour, and no Pencil event is
                        // sent.
                        var color_lock = color_wobble.gameObject.GetComponentInChildren<MelroRexLock>();
                        if (color_lock == null)
                        {
                            string persColor = SomeAnalytics.ColorToColor(color_wobble.name);
                            //TRACK EVENT
                            string pencil_key = AnalyticsKey.Create(new AppAnalyticsKey("GamePlay", "Pencil").SetStore().MarkAsExperimental());
                            GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(pencil_key,
                                new Dictionary<string, object> { { SomeAnalytics.lastPers, persColor } });
							SelectColor (color_wobble);
                        }else
                        {
                            color_lock.press();
                        }
                    }
                    break;
                case "home":
                    homeButton();
                    break;
                case "cheat":
                    if (color_settings != null)
                    {
                        // Wins every enabled, living ContourDrawable and zeroes the fade and
                        // accept delays so the result shows at once.
                        foreach (var c in SceneObjects.Components <ContourDrawable> (true))
                        {
                            if (!c.enabled || !c.IsLiving) continue;
                            c.AutoWin();
                        }
                        color_settings.ZoneFadeDuration = 0.0f;
                        color_settings.DelayBeforeAccept = 0.0f;
					}
				    break;
			case "prev":
				// Both arrows share one refractory window. With ArrowRefractoryTime 0.5 and a
				// press at 10.0, neither arrow is accepted until Time.time passes 10.5. The arrow
				// fade duration is set before the stage changes sequence.
				if (PrevIsPossible && Time.time > ArrowRefractoryTime_Next)
                    {
                        ScenarioUtils.PlaySound(Sound_PrevNext);
                        ArrowRefractoryTime_Next = Time.time + ArrowRefractoryTime;
                        color_settings.ZoneFadeDuration = color_settings.ZoneFadeDurationArrow;
                        ScenarioStages.Stage_Draw.PrevSequence ();
                    }
                    break;
                case "next":
                    if (NextIsPossible && Time.time > ArrowRefractoryTime_Next)
                    {
                        ScenarioUtils.PlaySound(Sound_PrevNext);
                        ArrowRefractoryTime_Next = Time.time + ArrowRefractoryTime;
                        color_settings.ZoneFadeDuration = color_settings.ZoneFadeDurationArrow;
                        ScenarioStages.Stage_Draw.NextSequence ();
                    }
                    break;
                case "drawing":
                    // Both replay buttons share __unlock_mode, so a drawing or dancing press
                    // blocks both for 2 s. The choice is passed on through the ChooseScriptMini
                    // flags.
                    if (__unlock_mode) {
                        //TRACK EVENT
                        string key = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", "RepeatMiniGame").SetStore().MarkAsExperimental());
                        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(key,
                            new Dictionary<string, object> { { SomeAnalytics.lastPers, "draw" } });
                        __unlock_mode = false;
                        StartCoroutine(MgCoroutineHelper.WaitThenCallback(2.0f, () => {
                            __unlock_mode = true;
                        }));
                        
                        ScenarioUtils.PlaySound (Sound_Replay);
					    ChooseScriptMini.TapDrawing = true;
                    }
                    break;
                case "dancing":
                    if (__unlock_mode) {
                        //TRACK EVENT
                        string key = AnalyticsKey.Create(new AppAnalyticsKey("GamePLay", "RepeatMiniGame").SetStore().MarkAsExperimental());
                        GlobalSingletonBehaviour<AnalyticsService>.instance.TrackEvent(key,
                            new Dictionary<string, object> { { SomeAnalytics.lastPers, "dance" } });
                        __unlock_mode = false;
                        StartCoroutine(MgCoroutineHelper.WaitThenCallback(2.0f, () => {
                            __unlock_mode = true;
                        }));
                        ScenarioUtils.PlaySound(Sound_Replay);
                        ChooseScriptMini.TapDancing = true;
                    }
                    break;
				// Only plays the home sound and holds __unlock_home for 2 s, which also makes
				// home_now do nothing during that time.
				case "arrow":
                    if (__unlock_home) {
                        __unlock_home = false;
                        StartCoroutine(MgCoroutineHelper.WaitThenCallback(2.0f, () => {
                            __unlock_home = true;
                        }));
                        ScenarioUtils.PlaySound (Sound_Home);
                    }
                    break;
            }
        }

        if (color_settings != null)
		{
	        // When the swirl's reaction ends, a new pool colour is picked; while it spins, the
	        // current pick is hidden. Without a swirl, UnselectRandomColor just keeps
	        // random_color_id_active at -1.
	        if (random_color_swirl != null) {
    		    if (random_color_swirl.ReactionEnded) {
					SelectRandomColor();
				} else if (random_color_swirl.IsReacting) {
					UnselectRandomColor ();
                }
	        } else {
                UnselectRandomColor ();
            }

            // dt is capped at Time.maximumDeltaTime, so a long frame counts as no more than that.
            float dt = Mathf.Min (Time.deltaTime, Time.maximumDeltaTime);

			// Pool slot to highlight along with the active widget: the current pick when the swirl
			// is active, none (-1) for any other widget, and slot 0 when nothing is selected yet.
			int color_idx = random_color_id_active;
			if (color_wobble_active == null)
				color_idx = 0;
			else if (!color_wobble_active.name.EndsWith ("random"))
				color_idx = -1;
			for (int i = 0; i < color_wobbles.Count; i++)
            {
				bool target = color_wobbles[i] == color_wobble_active;
				target |= color_idx >= 0 && color_wobbles[i].gameObject == random_colors [color_idx];
				float target_scale = !target ? 1.0f : ColorSizeSelected;
				// Exponential ease: with ColorSizeRate 12 at 60 fps, lerp is 0.2, so a widget
				// growing from 1.0 toward 1.3 reaches 1.06 after one frame and 1.108 after two.
				// The clamp keeps a large dt from overshooting.
				float lerp = Mathf.Clamp01 (ColorSizeRate * dt);
				color_wobbles[i].ExtraScale = Vector2.Lerp (color_wobbles[i].ExtraScale,
				                                            Vector2.one * target_scale, lerp);
            }
        }
    }

	/// <summary>
	/// Clears the highlighted pick and, when pool children are in use, hides them all. It stops
	/// early if no pick has been made or the pick is already hidden. random_color_id survives, so
	/// the no-repeat rule still sees it.
	/// </summary>
	void UnselectRandomColor()
	{
		random_color_id_active = -1;
	    if (random_color_id < 0) return;
	    if (!random_color_visible) return;
        if (!use_wobbles_as_random_colors)
		{
    	    for (int i = 0; i < random_colors.Count; i++) {
                random_colors [i].SetActive (false);
    	    }
        }
		random_color_visible = false;
	}

	/// <summary>
	/// Draws a pool colour the current round has not used yet, and only while the swirl is the
	/// active widget.
	/// </summary>
	void SelectRandomColor()
    {
	    if (random_colors.Count == 0) return;
        if (!random_selector_is_active) return;
        UnselectRandomColor ();
		
		int colors_count = random_colors.Count;
        if (random_color_used == null) {
            random_color_used = new bool [colors_count];
        }
        int used_count = 0;
        bool keep_current = true;
		// Counts used slots, and permanently marks locked (MelroRexLock) colours as used. When
		// every slot is used, it clears them all and re-marks only the current colour, so the same
		// colour is not picked twice in a row; when the current colour is the only one left, the
		// next pass leaves it free. If every colour is locked, it never finds one and never exits.
		while (true) {
            used_count = 0;
    	    int i, j;
    	    for (i = 0; i < colors_count; i++) {
                if (random_colors [i].GetComponentInChildren <MelroRexLock> () != null) {
                    random_color_used [i] = true;
                }
                if (random_color_used [i])
        	        used_count++;
            }
            if (used_count != colors_count) break;
            for (j = 0; j < colors_count; j++) {
                random_color_used [j] = false;
            }
            if (keep_current)
                random_color_used [random_color_id] = true;
            keep_current = false;
        }
        
        // The roll selects the roll-th free slot in index order. With four slots and only slot 2
        // used, valid_count is 3: a roll of 1 skips slot 0 and picks slot 1, and a roll of 2 skips
        // slots 0 and 1 and picks slot 3.
        int valid_count = colors_count - used_count;
        int color_id = 0;
        int roll = UnityEngine.Random.Range (0, valid_count);
        for (int i = 0; i < colors_count; i++) {
            if (random_color_used [i]) continue;
            if (roll == 0) {
                color_id = i;
                break;
            }
            roll--;
        }
        random_color_used [color_id] = true;
        random_colors [color_id].SetActive (true);
		random_color_visible = true;
		random_color_id = color_id;
		random_color_id_active = color_id; 
		
		// Applies the picked object's name as the marker colour, using the same parser as a click.
		ParseColor (random_colors [color_id].name);

        // In the fallback pool the pick is a visible colour widget, so it is brought forward by z
        // order just like a manual selection.
        if (use_wobbles_as_random_colors) {
            // Make selected wobble front-most.
            UpdateColorWobblesZOrder ();
            SetColorWobbleZOrder (random_colors [color_id].transform,
                                  color_wobbles.Count + 1);
        }

        ScenarioUtils.PlaySound (Sound_RandomColor, 0.5f);
    }

    void SetColorWobbleZOrder (WidgetWobbleReaction color_wobble, int z)
    {
        SetColorWobbleZOrder (color_wobble.transform, z);
    }
    /// <summary>
    /// Writes -z into localPosition.z, so a larger z gives a more negative value. Selection uses
    /// Count + 1, which puts the chosen widget beyond every other colour widget.
    /// </summary>
    void SetColorWobbleZOrder (Transform tfm, int z)
    {
        var locpos = tfm.localPosition;
        locpos.z = -z;
        tfm.localPosition = locpos;
    }

    /// <summary>
    /// Sets z from 1 to Count in name-sorted order, undoing any earlier bring-to-front.
    /// </summary>
    void UpdateColorWobblesZOrder ()
    {
        for (int i = 0; i < color_wobbles.Count; i++) {
            SetColorWobbleZOrder (color_wobbles [i], i + 1);
        }
    }

	/// <summary>
	/// Makes a colour widget the active one: it restores the base z order, moves the widget past
	/// all others with Count + 1, and applies its name as marker settings. Selecting the swirl
	/// leaves the current pool pick in place, and any other widget hides it. A null argument does
	/// nothing.
	/// </summary>
	void SelectColor (WidgetWobbleReaction color_wobble)
	{
	    if (color_wobble == null) return;
        
        UpdateColorWobblesZOrder ();
        SetColorWobbleZOrder (color_wobble, color_wobbles.Count + 1);

		color_wobble_active = color_wobble;
		ParseColor (color_wobble.name);
        // The eraser is never remembered as the last colour, so the delayed reselect in Update
        // restores a real crayon.
        if (!color_wobble.name.EndsWith ("eraser")) { // Handled by pressing eraser widget.
            last_selected_noneraser = color_wobble;
        }
		if (!color_wobble.name.EndsWith ("random"))
			UnselectRandomColor ();
	}
	
    /// <summary>
    /// Turns a widget name into ContourAnalyzisSettings state and does nothing when there are no
    /// settings. 'random' only clears eraser mode and keeps the current colour. 'eraser' turns
    /// eraser mode on. Anything else is read as 'R,G,B' or 'R,G,B,A' integers.
    /// </summary>
    void ParseColor(string name, bool play_sound = true)
    {
        var color_settings = ContourAnalyzisSettings.Instance;
        if (color_settings == null)
            return;
        string ws = name;

        string action = SplitStr(ref ws, ":");
        string color_param = SplitStr(ref action, "=");

        if (color_param == "random")
        {
            eraser_select_counter = 0;
            color_settings.MarkerIsEraser = false;
        }else
        if (color_param == "eraser")
        {
            eraser_select_counter++;
            color_settings.MarkerIsEraser = true;
            if (play_sound) ScenarioUtils.PlaySound (Sound_Eraser);
        }
        else
        {
            eraser_select_counter = 0;
            // Expects at least three comma-separated integers. For '255,128,0' the marker becomes
            // (255,128,0,255), since alpha defaults to 255 when the fourth part is missing.
            string[] parts = color_param.Split(new char[] { ',' });
            int R = int.Parse(parts[0]);
            int G = int.Parse(parts[1]);
            int B = int.Parse(parts[2]);
            int A = parts.Length > 3 ? int.Parse(parts[3]) : 0xFF;
            color_settings.MarkerColor = new Color32((byte)R, (byte)G, (byte)B, (byte)A);
            color_settings.MarkerIsEraser = false;
            if (play_sound) ScenarioUtils.PlaySound (Sound_Color);
        }
    }
    
    /// <summary>
    /// Splits ws at the first sep: it returns the text after it and leaves the text before it in
    /// ws. When sep is absent it returns an empty string and leaves ws unchanged, which is why a
    /// name without '=' keeps its whole action.
    /// </summary>
    string SplitStr(ref string ws, string sep)
    {
        int sep_pos = ws.IndexOf(sep);
        if (sep_pos < 0)
            return string.Empty;
        var result = ws.Substring(sep_pos + sep.Length);
        ws = ws.Substring(0, sep_pos);
        return result;
    }
}
