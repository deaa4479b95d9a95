/*
 * Builds a drawing screen in code and drives it by tapping named widgets. The screen has a camera,
 * marker settings, a mouse emulator, a scenario player, a GUI root with colour widgets, an
 * optional random widget with colour children, and a row of action buttons. A widget's name
 * carries its action, so "01_red:color=255,0,0" selects that colour and "btn:home" runs the home
 * action. The tests read back the marker colour, the random pick, stage navigation, the cheat, the
 * rate prompt and the ad and scene flow after home, and the draw-or-dance choice, mostly through
 * settings, global scenario variables and PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J12 (drawing screen controls) and J13 (draw-or-dance choice) on a drawing screen built here.
public class DrawingTests
{
    /// <summary>
    /// Maps each widget name to its object, so Tap and Lock look widgets up by the same name the
    /// screen parses.
    /// </summary>
    readonly Dictionary<string, GameObject> widgets = new Dictionary<string, GameObject>();
    /// <summary>
    /// Children of the random widget; Spin also matches their names when it looks up the picked
    /// colour.
    /// </summary>
    readonly List<GameObject> randomColors = new List<GameObject>();
    ContourAnalyzisSettings settings;
    ScenarioPlayer player;
    GameObject container;

    /// <summary>
    /// Scenario variables and Stage_Draw are static, so they are cleared and reloaded here for
    /// every test.
    /// </summary>
    public DrawingTests()
    {
        Host.Reset();
        ScenarioPlayer.global_vars.Clear();
        ScenarioStages.Stage_Draw.OnLevelWasLoaded();
    }

    // One world unit is one pixel; widgets are 60 px quads named "label:action=param".
    GameObject Widget(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name, typeof(SpriteGUIWidget), typeof(WidgetWobbleReaction));
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.transform.localScale = new Vector3(60f, 60f, 1f);
        widgets[name] = go;
        return go;
    }

    void Build(string[] colors, params string[] randoms)
    {
        var cam = new GameObject("Camera", typeof(Camera));
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0f, 0f, -10f);
        // An orthographic size of 360 makes the view 720 units tall. With one unit per pixel,
        // widgets at y = -300 and y = 300 lie on screen.
        cam.GetComponent<Camera>().orthographicSize = 360f;
        settings = new GameObject("Settings").AddComponent<ContourAnalyzisSettings>();
        new GameObject("Mouse", typeof(MouseEmulator));
        player = new GameObject("Scenario").AddComponent<ScenarioPlayer>();
        container = new GameObject("UIContainer");
        var root = new GameObject("GUI", typeof(SpriteGUIController)).transform;
        // Colour widgets form a row at y = -300, 100 px apart from x = -500, so the fourth one
        // sits at x = -200.
        for (int i = 0; i < colors.Length; i++)
            Widget(colors[i], root, -500f + 100f * i, -300f);
        // A null list builds a screen without the random widget.
        if (randoms != null)
        {
            // The random widget's children are named like colour widgets. DrawingScreenControls
            // expects only the picked child to stay active after a spin.
            var random = Widget("09_random:color=random", root, 500f, -300f);
            random.AddComponent<WidgetSwirlReaction>();
            foreach (var name in randoms)
            {
                var child = new GameObject(name);
                child.transform.parent = random.transform;
                randomColors.Add(child);
            }
        }
        // The action buttons form a row at y = 300, from "prev" at x = -500 to "dancing" at x = 0.
        var actions = new[] { "prev", "next", "home", "cheat", "drawing", "dancing" };
        for (int i = 0; i < actions.Length; i++)
            Widget("btn:" + actions[i], root, -500f + 100f * i, 300f);
        var rate = new GameObject("Rate");
        // The rate menu starts inactive and is handed, with the GUI root, to GUI_Reactions_New.
        rate.SetActive(false);
        var gui = new GameObject("Reactions").AddComponent<GUI_Reactions_New>();
        gui.guiElements_parent = root.gameObject;
        gui.Rate_App_Menu = rate;
        Host.Frame();
    }

    void Tap(string widget)
    {
        // Two frames follow each tap, so the asserts after Tap read the state left once the tap
        // has been handled.
        Host.Tap(widgets[widget]);
        Host.Frame();
        Host.Frame();
    }

    void AssertColor(int r, int g, int b, int a)
    {
        var c = settings.MarkerColor;
        // Channels are compared as 0–255 integers after rounding. For example, alpha 128 is held
        // as about 0.502 and rounds back to 128.
        Assert.Equal((r, g, b, a), ((int)Math.Round(c.r * 255), (int)Math.Round(c.g * 255), (int)Math.Round(c.b * 255), (int)Math.Round(c.a * 255)));
    }

    // Taps the random widget and waits for its swirl; returns the picked colour's name.
    string Spin()
    {
        Tap("09_random:color=random");
        Host.Run(1.2f);
        var c = settings.MarkerColor;
        // The colour is matched by name suffix: a marker of (10,20,30) matches
        // "r1:color=10,20,30". Alpha is left out of the match, and First throws if no name fits.
        return widgets.Keys.Concat(randomColors.Select(o => o.name))
            .First(n => n.EndsWith($"={(int)Math.Round(c.r * 255)},{(int)Math.Round(c.g * 255)},{(int)Math.Round(c.b * 255)}"));
    }

    [Fact]
    public void DrawingScreenControls()
    {
        Build(new[] { "01_red:color=255,0,0", "02_green:color=0,255,0,128", "08_eraser:color=eraser" },
              "r1:color=10,20,30", "r2:color=40,50,60");
        // Three stage sequences with only the first active; prev and next move the current index
        // between them.
        var stage = ScenarioStages.Stage_Draw.sequences;
        for (int i = 0; i < 3; i++)
            stage.Add(new GameObject("seq" + i));
        stage[1].SetActive(false);
        stage[2].SetActive(false);
        var contour = new GameObject("zone", typeof(ContourDrawable));
        contour.transform.parent = stage[0].transform;
        var fader = new GameObject("Fader").AddComponent<ScreenFader>();
        new GameObject("Inter", typeof(AdsIntersTitleManager));
        Host.Run(1f);

        Tap("01_red:color=255,0,0");
        AssertColor(255, 0, 0, 255);
        Tap("08_eraser:color=eraser");
        Assert.True(settings.MarkerIsEraser);
        Tap("02_green:color=0,255,0,128");
        AssertColor(0, 255, 0, 128);
        Assert.False(settings.MarkerIsEraser);

        string picked = Spin();
        Assert.Equal(new[] { picked }, randomColors.Where(o => o.activeSelf).Select(o => o.name));

        // Prev on the first sequence keeps the index at 0; next then shows sequence 1 and hides
        // sequence 0.
        Tap("btn:prev");
        Assert.Equal(0, ScenarioStages.Stage_Draw.current);
        Tap("btn:next");
        Assert.Equal(1, ScenarioStages.Stage_Draw.current);
        Assert.True(stage[1].activeSelf && !stage[0].activeSelf);
        Host.Run(0.5f);
        Tap("btn:prev");
        Assert.Equal(0, ScenarioStages.Stage_Draw.current);
        Host.Run(0.5f);

        // The cheat button makes the contour in the active sequence stop living.
        Tap("btn:cheat");
        Assert.False(contour.GetComponent<ContourDrawable>().IsLiving);

        // With [enddraw] set and FirstRate 1, the first home tap shows the rate menu. It puts one
        // child in the UI container, drops FirstRate to 0 and keeps the scenario player on.
        ScenarioPlayer.global_vars["[enddraw]"] = "1";
        PlayerPrefs.SetInt("FirstRate", 1);
        Tap("btn:home");
        Assert.Equal(1, container.transform.childCount);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstRate"));
        Assert.True(player.enabled);

        int loaded = -1;
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.buildIndex;
        // The second home tap sets Chancer to 1, turns the player off, logs an ad show and starts
        // a fade out (direction 1, 2.5 s). Scene 2 is not loaded 2.8 s later, but is once 0.2 s
        // more has passed.
        Tap("btn:home");
        Assert.Equal(1, PlayerPrefs.GetInt("Chancer"));
        Assert.False(player.enabled);
        Assert.Contains(Host.Log, line => line.Contains("ads_show"));
        Assert.Equal((1, 2.5f), (fader.direction, fader.flash_duration));
        Host.Run(2.8f);
        Assert.Equal(-1, loaded);
        Host.Run(0.2f);
        Assert.Equal(2, loaded);
    }

    [Fact]
    public void ChoiceBetweenDrawingAndDancing()
    {
        Build(new[] { "01_red:color=255,0,0" });
        // This Animator stands for the choice buttons; after a choice its speed is -1.
        var buttons = new GameObject("AnimDrawGUI_New").AddComponent<Animator>();
        new GameObject("Choose", typeof(ChooseScriptMini));
        Host.Frame();
        // Setting [choose] to 1 hands control to the choice screen, which turns the scenario
        // player off within a second.
        ScenarioPlayer.global_vars["[choose]"] = "1";
        Host.Run(1f);
        Assert.False(player.enabled);

        Tap("btn:dancing");
        // Choosing dancing sets [toplay] to 1 and clears [choose]; a second later the scenario
        // player runs again.
        Assert.Equal(("1", "0"), (ScenarioPlayer.global_vars["[toplay]"], ScenarioPlayer.global_vars["[choose]"]));
        Host.Run(1f);
        Assert.True(player.enabled);
        Assert.Equal(-1f, buttons.speed);
    }

    /// <summary>
    /// Three channels give alpha 255 and a fourth sets alpha. The last row expects 266 to come out
    /// as 10, which is 266 − 256.
    /// </summary>
    [Theory]
    [InlineData("01_c:color=10,20,30", 10, 20, 30, 255)]
    [InlineData("01_c:color=10,20,30,40", 10, 20, 30, 40)]
    [InlineData("01_c:color=266,20,30", 10, 20, 30, 255)]
    public void ColourNamesGiveTheMarkerColour(string name, int r, int g, int b, int a)
    {
        Build(new[] { name });
        Tap(name);
        AssertColor(r, g, b, a);
    }

    // A rewarded-video lock on the widget, idle, as the random pick sees it.
    void Lock(string widget)
    {
        var locker = new GameObject("lock").AddComponent<MelroRexLock>();
        locker.enabled = false;
        locker.transform.parent = widgets[widget].transform;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RandomPickNeverRepeatsAndSkipsLocked(bool blueLocked)
    {
        Build(new[] { "01_red:color=255,0,0", "02_green:color=0,255,0", "03_blue:color=0,0,255" });
        if (blueLocked)
            Lock("03_blue:color=0,0,255");
        string last = null;
        // Six spins over three colours. Each pick differs from the one before, and with blue
        // locked only red and green alternate.
        for (int i = 0; i < 6; i++)
        {
            string picked = Spin();
            Assert.NotEqual(last, picked);
            Assert.False(blueLocked && picked.StartsWith("03_blue"));
            last = picked;
        }
    }

    [Fact]
    public void RandomPickRepeatsTheOnlyUnlockedColour()
    {
        Build(new[] { "01_red:color=255,0,0", "02_green:color=0,255,0" });
        Lock("02_green:color=0,255,0");

        // With green locked, red is the only candidate, so the no-repeat rule gives way and red is
        // picked twice.
        Assert.Equal("01_red:color=255,0,0", Spin());
        Assert.Equal("01_red:color=255,0,0", Spin());
    }

    [Fact]
    public void WithoutARandomWidgetTheDrawStageReselectsTheCrayon()
    {
        // Passing null gives Build a null params array, not an empty one, so no random widget is
        // built.
        Build(new[] { "01_red:color=255,0,0", "02_green:color=0,255,0" }, null);
        Tap("01_red:color=255,0,0");
        // The stage is asked for a random colour with no random widget on screen. After 0.2 s the
        // marker is still red and no exception line has been logged.
        ScenarioStages.Stage_Draw.trigger_random_color = true;
        Host.Run(0.2f);

        AssertColor(255, 0, 0, 255);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    // firstRate / chancer / viewRate: -1 leaves the pref unset.
    [Theory]
    [InlineData(false, false, 1, -1, -1, false, 1, -1)]
    [InlineData(true, true, 1, -1, -1, false, 1, -1)]
    [InlineData(true, false, 2, -1, -1, false, 1, -1)]
    [InlineData(true, false, 1, 2, -1, true, 0, 0)]
    [InlineData(true, false, 0, -1, -1, false, 0, 1)]
    [InlineData(true, false, 0, 2, -1, false, 0, 3)]
    [InlineData(true, false, 0, 3, -1, true, 0, 0)]
    [InlineData(true, false, 0, 0, 1, true, 0, 0)]
    public void HomeCountsTowardsTheRatePrompt(bool endDraw, bool reviewed, int firstRate, int chancer, int viewRate,
                                               bool rateShown, int firstRateAfter, int chancerAfter)
    {
        // An empty colour list with no randoms gives an empty params array, so a random widget
        // with no children is still built.
        Build(new string[0]);
        ScenarioPlayer.global_vars["[enddraw]"] = endDraw ? "1" : "0";
        if (reviewed) PlayerPrefs.SetInt("rennovia_Review", 1);
        PlayerPrefs.SetInt("FirstRate", firstRate);
        if (chancer >= 0) PlayerPrefs.SetInt("Chancer", chancer);
        if (viewRate >= 0) PlayerPrefs.SetInt("ViewRate", viewRate);

        Tap("btn:home");
        // Going by the rows: FirstRate 2 drops to 1, and FirstRate 1 with Chancer 2 shows the
        // prompt and sets both to 0. FirstRate 0 raises Chancer by one until it reaches 3, which
        // shows the prompt and resets it to 0, and a stored ViewRate 1 with Chancer 0 also shows
        // it. With [enddraw] unset, or a review already stored, nothing changes.
        Assert.Equal(rateShown, container.transform.childCount == 1);
        Assert.Equal(rateShown, player.enabled);
        Assert.Equal(firstRateAfter, PlayerPrefs.GetInt("FirstRate"));
        Assert.Equal(chancerAfter, PlayerPrefs.HasKey("Chancer") ? PlayerPrefs.GetInt("Chancer") : -1);
    }
}
