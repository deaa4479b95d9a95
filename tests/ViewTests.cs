/*
 * Drives the game's UI views and buttons through a scripted engine host: each test builds scene
 * objects, feeds taps, back-key presses and elapsed time through Host, then checks the scene,
 * AppState's view mode and lock flags, the Messenger events recorded by the constructor, and
 * Host.Log lines such as opened URLs. The constructor resets the host before building anything, so
 * each test starts from an empty scene with only its own listeners. Tap and Escape always advance
 * 0.1 seconds after the input so the reaction has run before the asserts. SceneObject, Link, View
 * and Recognizer assemble the pieces the tests combine, and Answer reads the open gate's question
 * to pick a button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Views and buttons, reached by taps through the input component and by the back key.
public class ViewTests
{
    readonly AppState app;
    /// <summary>
    /// Filled in arrival order, and tests compare whole sequences, so both the order and the count
    /// of events matter.
    /// </summary>
    readonly List<string> heard = new List<string>();

    public ViewTests()
    {
        // Must come first: the resetting handler in TestSetup clears Messenger's table and the
        // pause, so the listeners added below are the only ones this test has.
        Host.Reset();
        var camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        // The camera sits at z = -10, in front of the objects the tests build at z = 0.
        camera.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
        // A scene's UIViewRecognizer or language switcher brings AppState, and AppState the input.
        app = GlobalSingletonBehaviour<AppState>.instance;
        // Each lambda captures its own e, because a C# foreach variable is fresh on every
        // iteration, so each listener records its own event name.
        foreach (var e in new[] { "mg_gfvAfterCloseUIView", "mg_pgSuccess", "Rate_App_Close", "Esc_Button_Home" })
            Messenger.AddListener(e, () => heard.Add(e));
        // The bool payload goes into the same list as "shown True" or "shown False", so it can be
        // checked in order with the other events.
        Messenger.AddListener<bool>("mg_gfvShowUIView", shown => heard.Add("shown " + shown));
    }

    static void Tap(GameObject go)
    {
        Host.Tap(go);
        Host.Run(0.1f);
    }

    static void Escape()
    {
        Host.KeyUp(KeyCode.Escape);
        Host.Run(0.1f);
    }

    static int Opened(string uri)
    {
        // Counts exact matching lines, so a test can assert that a URL was opened exactly once and
        // not merely at all.
        return Host.Log.Count(line => line == "Application.OpenURL " + uri);
    }

    static GameObject Gate()
    {
        return GameObject.Find("parentalGateUIView_L(Clone)");
    }

    /// <summary>The right (or a wrong) answer button of the open gate, from its question "a x b = ?".</summary>
    static GameObject Answer(bool right)
    {
        // Splitting "a x b = ?" on spaces gives a, x, b, = and ?, so q[0] and q[2] are the
        // factors; for example, "3 x 4 = ?" gives the product "12".
        var q = Gate().FindChild("question").GetComponent<Text>().text.Split(' ');
        string product = (int.Parse(q[0]) * int.Parse(q[2])).ToString();
        // Takes the first answer whose text equals the product when right is true, or the first
        // one that differs when it is false; First throws if there is no such button.
        return Gate().FindChild("answers").GetComponentsInChildren<Text>().First(t => (t.text == product) == right).gameObject;
    }

    /// <summary>A tappable scene object with T, set up before it wakes, as a scene's inspector values are.</summary>
    internal static T SceneObject<T>(string name, Action<T> setup = null) where T : Component
    {
        var go = new GameObject(name);
        // The object stays inactive until setup has set the fields, so the component's wake logic
        // sees them, as it would with inspector values.
        go.SetActive(false);
        go.AddComponent<MeshRenderer>();
        var button = go.AddComponent<T>();
        setup?.Invoke(button);
        go.SetActive(true);
        return button;
    }

    static OpenAppLinkButton Link(bool parentalGate, out GameObject local, out GameObject store)
    {
        // The out values are copied to locals because a lambda cannot capture out parameters.
        var l = local = new GameObject("local");
        var s = store = new GameObject("store");
        return SceneObject<OpenAppLinkButton>("paint", b =>
        {
            b.appKey = "paintapp";
            b.localAppLink = l;
            b.storeAppLink = s;
            b.widgetSettings.parentalGate = parentalGate;
        });
    }

    [Fact]
    public void J8_GetFullVersionViewOpensTheStoreBehindTheGateAndCloses()
    {
        // With ru the Russian view is created; the test below with de falls back to the EN view.
        app.currentLang = CyreDorUILang.ru;
        new GameObject("GFVController").AddComponent<GFVController>();
        Messenger.Broadcast<GameObject, GameObject>("mg_gfvCreateUIView", null, null);
        var view = GameObject.Find("GetFullVersion_RU");
        Assert.Equal(CyreDorUIViewMode.BuyFullVersionView, app.uiViewMode);

        Tap(view.FindChild("buy"));
        Assert.True(app.isShowParentalGate);
        Tap(Answer(true));
        // The extra 0.3 s lets the view finish closing, which is what raises
        // mg_gfvAfterCloseUIView after mg_pgSuccess.
        Host.Run(0.3f);

        Assert.Equal(1, Opened(AppSettings.instance.appInfo.GetFullVersionUri()));
        Assert.Equal(new[] { "shown True", "mg_pgSuccess", "mg_gfvAfterCloseUIView" }, heard);
        Assert.Null(GameObject.Find("GetFullVersion_RU"));
        Assert.Equal(CyreDorUIViewMode.None, app.uiViewMode);
    }

    [Fact]
    public void GetFullVersionViewFallsBackToTheDefaultLanguageAndEscapeClosesItOnlyWithoutTheGate()
    {
        app.currentLang = CyreDorUILang.de;
        new GameObject("GFVController").AddComponent<GFVController>();
        Messenger.Broadcast<GameObject, GameObject>("mg_gfvCreateUIView", null, null);
        // A second create while the view is open only broadcasts "shown False" and adds no second
        // view.
        Messenger.Broadcast<GameObject, GameObject>("mg_gfvCreateUIView", null, null);
        var view = GameObject.Find("GetFullVersion_EN");
        Assert.Equal(new[] { "shown True", "shown False" }, heard);

        Tap(view.FindChild("buy"));
        // While the gate covers the view, Escape leaves the view open; once the gate's close
        // button has been tapped, Escape closes the view without opening the store.
        Escape();
        Assert.NotNull(GameObject.Find("GetFullVersion_EN"));
        Tap(Gate().FindChild("close"));
        Escape();
        Host.Run(0.3f);

        Assert.Null(GameObject.Find("GetFullVersion_EN"));
        Assert.Equal(0, Opened(AppSettings.instance.appInfo.GetFullVersionUri()));
        Assert.Equal("mg_gfvAfterCloseUIView", heard.Last());
    }

    [Fact]
    public void GateRejectsAWrongAnswerAndItsCloseButtonAndShowsOneGateAtATime()
    {
        var gate = app.parentalGateSvc;
        int passed = 0, rejected = 0;
        // A second CreateUIView returns false while a gate is open. A wrong answer closes the gate
        // and calls the rejection callback.
        Assert.True(gate.CreateUIView(p => passed++, p => rejected++));
        Assert.False(gate.CreateUIView(p => passed++));
        Tap(Answer(false));
        Assert.Null(Gate());
        Assert.False(app.isShowParentalGate);

        // The third argument of CreateUIView2 is the rejection callback, which the close button
        // triggers.
        Assert.True(gate.CreateUIView2(p => passed++, null, p => rejected++));
        Tap(Gate().FindChild("close"));
        Assert.True(gate.CreateUIView(p => passed++, p => rejected++));
        // CloseUIView returns true only while a gate is open and calls neither callback.
        Assert.True(gate.CloseUIView());
        Assert.False(gate.CloseUIView());

        // Tally: the wrong answer and the close button give two rejections, and CloseUIView adds
        // nothing, so the result is (0, 2).
        Assert.Equal((0, 2), (passed, rejected));
        Assert.Empty(heard);
        Assert.Equal(CyreDorUIViewMode.None, app.uiViewMode);
    }

    [Fact]
    public void LockedWidgetsShownViewsAndDisabledWidgetsBreakTheTouch()
    {
        var buy = SceneObject<GetFullVersionButton>("buy", b => b.checkFullVersion = false);
        var link = Link(false, out _, out _);
        string fullVersion = AppSettings.instance.appInfo.GetFullVersionUri();

        // An open gate sets lockWidgets, so neither Touch opens anything until ignoreLockWidget
        // lets buy through.
        app.parentalGateSvc.CreateUIView(p => { });
        Assert.True(app.lockWidgets);
        buy.Touch();
        link.Touch();
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Application.OpenURL"));
        buy.ignoreLockWidget = true;
        buy.Touch();
        Assert.Equal(1, Opened(fullVersion));
        app.parentalGateSvc.CloseUIView();

        // A shown view under checkShowUIView, and then canExecute = false, each block the touch,
        // so the count stays at 1.
        buy.checkShowUIView = true;
        app.uiViewMode = CyreDorUIViewMode.InfoView;
        buy.Touch();
        app.uiViewMode = CyreDorUIViewMode.None;
        buy.widgetSettings.canExecute = false;
        buy.Touch();
        Assert.Equal(1, Opened(fullVersion));
    }

    [Fact]
    public void J9_PromotedAppOpensItsStorePageBehindTheGate()
    {
        Link(true, out var local, out var store);
        // One frame lets the link button check whether the app is installed; it is not, so the
        // store link shows.
        Host.Frame();
        Assert.True(store.activeSelf);
        Assert.False(local.activeSelf);

        Tap(GameObject.Find("paint"));
        Tap(Answer(true));

        Assert.Equal(1, Opened(MgCommonUtils.GetAppStoreUriWithoutRef("com.example.paint")));
        Assert.Contains("Analytics.CustomEvent general.show {appKey=paintapp, label=paintapp}", Host.Log);
        Assert.Contains("Analytics.CustomEvent general.touch {appKey=paintapp, label=paintapp}", Host.Log);
    }

    [Fact]
    public void AppInstalledMeanwhileIsFoundOnResumeAndOpensByItsScheme()
    {
        var link = Link(false, out var local, out var store);
        Host.Frame();
        // The app is installed after the first check; the pause and resume make the button check
        // again and switch to the local link.
        SysUtilsProxy.installedApps.Add("com.example.paint");
        Host.Pause();
        Host.Resume();
        Assert.True(local.activeSelf);
        Assert.False(store.activeSelf);

        Tap(link.gameObject);
        // Without a parental gate, the installed app opens by its scheme straight away.
        Assert.Equal(1, Opened("com.example.paint://"));
        Assert.Null(Gate());
    }

    [Fact]
    public void J10_QuitButtonQuitsTheApp()
    {
        Tap(SceneObject<QuitAppBtn>("quit").gameObject);
        Assert.True(Host.quitRequested);
    }

    static GameObject View(string name, Vector3 position)
    {
        var view = new GameObject(name);
        view.AddComponent<MeshRenderer>();
        view.transform.position = position;
        var close = SceneObject<CloseUIView>("Close", c => c.uiView = view);
        close.transform.parent = view.transform;
        // The close button is placed at -0.1 local z, nearer the camera than its view.
        close.transform.localPosition = new Vector3(0f, 0f, -0.1f);
        return view;
    }

    static UIViewRecognizer Recognizer(GameObject exitView)
    {
        var recognizer = new GameObject("UIViewRecognizer").AddComponent<UIViewRecognizer>();
        recognizer.exitView = exitView;
        recognizer.ExitViewMode = CyreDorUIViewMode.DummyView;
        // One frame lets the recognizer start before any key is sent.
        Host.Frame();
        return recognizer;
    }

    [Fact]
    public void J15_BackKeyOpensTheExitViewAndClosesIt()
    {
        var template = View("exitUIView", new Vector3(100f, 0f, 0f));
        // The close button carries the same DummyView mode as ExitViewMode.
        template.FindChild("Close").GetComponent<CloseUIView>().uiViewMode = CyreDorUIViewMode.DummyView;
        Recognizer(template);

        // The first Escape clones the exit-view template and sets DummyView; the second closes the
        // clone and returns to None.
        Escape();
        Assert.Equal(CyreDorUIViewMode.DummyView, app.UIViewMode);
        Escape();

        Assert.Null(GameObject.Find("exitUIView(Clone)"));
        Assert.Equal(CyreDorUIViewMode.None, app.UIViewMode);
    }

    [Fact]
    public void BackKeyClosesTheRateThenTheInfoViewsThenActsAsTheHomeButton()
    {
        Recognizer(null);
        var views = new[] { "RateThisApp(Clone)", "infoUIViewLite(Clone)", "infoUIView(Clone)" };
        foreach (var name in views)
            View(name, Vector3.zero);
        new GameObject("01_button:home");

        // Each Escape closes the first view still open, in the array's order, so after i presses
        // views.Skip(i) remain; for example, after one press only the two info views are left.
        for (int i = 1; i <= views.Length; i++)
        {
            Escape();
            Assert.Equal(views.Skip(i), views.Where(v => GameObject.Find(v) != null));
        }
        // With no view left, Escape acts as the home button, whose object was created above.
        Escape();
        Assert.Equal(new[] { "Rate_App_Close", "Esc_Button_Home" }, heard);

        // A view open on this screen, without an exit view: its own close handling takes the key.
        new GameObject("GFVController").AddComponent<GFVController>();
        Messenger.Broadcast<GameObject, GameObject>("mg_gfvCreateUIView", null, null);
        Escape();
        Host.Run(0.3f);

        Assert.Null(GameObject.Find("GetFullVersion_EN"));
        // The key must close the view without the back handling logging an exception.
        Assert.DoesNotContain(Host.Log, line => line.StartsWith("Exception:"));
    }
}
