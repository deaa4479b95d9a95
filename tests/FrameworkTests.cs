/*
 * Exercises the small scene behaviours one at a time. These are language switching of objects,
 * meshes and textures, button wobble with its click sound, screen-size scalers, delayed particle
 * scaling, destroy views that broadcast events, the screen fader, the touch effect, banner
 * visibility, the rate background, scene loading and key erasing. Each test starts from
 * Host.Reset, with a main camera at z = -10 and the AppState singleton in place. Objects are
 * placed through ViewTests.SceneObject, whose optional callback sets fields before the object
 * runs, and the tests move time with Host.Frame and Host.Run.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Language switch, button wobble, scaling and the small scene behaviours.
public class FrameworkTests
{
    readonly Camera camera;
    readonly AppState app;

    public FrameworkTests()
    {
        Host.Reset();
        camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        // A scene's UIViewRecognizer or language switcher brings AppState, and AppState the input.
        app = GlobalSingletonBehaviour<AppState>.instance;
    }

    /// <summary>
    /// Counts DoTouch and DoAfterTouch calls, so J16 can check that the first comes at the tap and
    /// the second once the wobble ends.
    /// </summary>
    class Wobble : DUIWobbleReaction
    {
        public int touches, afterTouches;
        public override void DoTouch() { touches++; }
        public override void DoAfterTouch() { afterTouches++; }
    }

    /// <summary>Blank art in the built Resources folder, as the game ships per language.</summary>
    static void Art(params string[] paths)
    {
        foreach (var path in paths)
        {
            // Files go in a Resources folder next to the test binaries; the folder is created
            // first because File.WriteAllText does not create directories. Empty content is
            // enough, since Shown reads back only names.
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "");
        }
    }

    static string Shown(MeshLangSwitcher switcher)
    {
        // Joins the mesh name and texture name with a space, e.g. "flag_ru_mesh flag_ru".
        return switcher.GetComponent<MeshFilter>().sharedMesh.name + " " + switcher.GetComponent<Renderer>().material.mainTexture.name;
    }

    [Fact]
    public void J14_LanguageSwitchReachesEverySwitcher()
    {
        Art("UI/Meshes/flag_ru_mesh.obj", "UI/Textures/flag_ru.png");
        GameObject ru = new GameObject("ru"), en = new GameObject("en"), zh = new GameObject("zh");
        ViewTests.SceneObject<Select_Lang_GObj>("langs", s => { s.ruGO = ru; s.enGO = en; s.chGO = zh; });
        var flag = ViewTests.SceneObject<MeshLangSwitcher>("flag");
        Assert.True(en.activeSelf);

        // Only the language is set, with no frame run, yet the next asserts find both the language
        // objects and the flag already switched.
        app.currentLang = CyreDorUILang.ru;

        Assert.Equal((true, false, false), (ru.activeSelf, en.activeSelf, zh.activeSelf));
        Assert.Equal("flag_ru_mesh flag_ru", Shown(flag));
    }

    [Fact]
    public void MeshLangSwitcherFallsBackToUniThenTheDefaultLanguage()
    {
        // Sign has only an en mesh and a uni texture. Mark has a uni mesh and en and de textures.
        // With de requested, the sign shows en and uni, and the mark shows uni and de.
        Art("UI/Meshes/sign_en_mesh.obj", "UI/Textures/sign_uni.png",
            "UI/Meshes/mark_uni_mesh.obj", "UI/Textures/mark_en.png", "UI/Textures/mark_de.png");
        app.currentLang = CyreDorUILang.de;

        // Mesh and texture each search from the requested language.
        Assert.Equal("sign_en_mesh sign_uni", Shown(ViewTests.SceneObject<MeshLangSwitcher>("sign")));
        Assert.Equal("mark_uni_mesh mark_de", Shown(ViewTests.SceneObject<MeshLangSwitcher>("mark")));
    }

    [Fact]
    public void J16_TapWobblesTheButtonClicksAndCallsBackWhenTheWobbleEnds()
    {
        Host.Run(0.3f);
        var button = ViewTests.SceneObject<Wobble>("wobble");
        Host.Frame();

        Host.Tap(button.gameObject);
        Host.Run(0.1f);
        Assert.Equal((1, 0), (button.touches, button.afterTouches));
        // Mid-wobble the scale differs from one, and the click source "_auto_AudioClick" is
        // playing "SingleClick".
        Assert.NotEqual(Vector3.one, button.transform.localScale);
        var click = GameObject.Find("_auto_AudioClick").GetComponent<AudioSource>();
        Assert.True(click.isPlaying);
        Assert.Equal("SingleClick", click.clip.name);

        // 0.6 s after the tap, the after-touch callback has run once and the scale is back to one.
        Host.Run(0.5f);
        Assert.Equal((1, 1), (button.touches, button.afterTouches));
        Assert.Equal(Vector3.one, button.transform.localScale);
    }

    [Fact]
    public void J17_ScalersFollowTheScreenInchesAndParticlesTheCameraAfterTheirFrames()
    {
        // Traced for a 7-inch screen: 1 + (10 − 7) × 0.5 / 5 = 1.3. Both scalers use inchFrom 10
        // and inchTo 5.
        float expected = 1f + (10f - SysUtilsProxy.screenSize) * 0.5f / 5f;
        var buttons = ViewTests.SceneObject<Caltavel_Buttons_Scaler>("buttons", s => { s.inchFrom = 10f; s.inchTo = 5f; });
        var widget = ViewTests.SceneObject<SpriteGUIWidget>("widget", w =>
        {
            var s = w.gameObject.AddComponent<Caltavel_GUI_Scaler>();
            s.inchFrom = 10f;
            s.inchTo = 5f;
        });
        Assert.Equal(expected, buttons.transform.localScale.x, 4);
        Assert.Equal(expected, widget.NormalizationScale, 4);

        camera.orthographicSize = 384f;
        // With delayInFrames 2, the start size stays 2 for two frames. On the third frame the
        // camera's orthographic size of 384 brings it to 1.
        var particles = ViewTests.SceneObject<ScaleParticlesToCamera>("particles", s => s.delayInFrames = 2);
        var ps = new GameObject("sparks").AddComponent<ParticleSystem>();
        ps.transform.parent = particles.transform;
        ps.startSize = 2f;
        Host.Frame();
        Host.Frame();
        Assert.Equal(2f, ps.startSize);
        Host.Frame();
        Assert.Equal(1f, ps.startSize);
    }

    [Fact]
    public void J18_TapOnADestroyViewBroadcastsItsEventOnlyWhenSomeoneListens()
    {
        int heard = 0;
        Messenger.AddListener("closeHelp", () => heard++);
        var help = ViewTests.SceneObject<Caltavel_DestroyView>("help", v => v.EventName = "closeHelp");
        var other = ViewTests.SceneObject<Caltavel_DestroyView>("other", v => v.EventName = "nobodyListens");
        // Moving the second view 3 units right keeps the two taps apart. Only "closeHelp" has a
        // listener, so heard ends at 1.
        other.transform.position = new Vector3(3f, 0f, 0f);

        Host.Tap(help.gameObject);
        Host.Run(0.1f);
        Host.Tap(other.gameObject);
        Host.Run(0.1f);

        Assert.Equal(1, heard);
    }

    [Fact]
    public void FaderTouchEffectAndBannerFollowTheClockTheTouchAndTheCamera()
    {
        var fader = ViewTests.SceneObject<ScreenFader>("fader");
        Host.Frame();
        // The fader starts at direction -1 and reaches 0 within 0.6 s. Setting the static dir to 1
        // turns it to direction 1, and it is back at 0 after another 0.6 s.
        Assert.Equal(-1, fader.direction);
        Host.Run(0.6f);
        Assert.Equal(0, fader.direction);
        ScreenFader.dir = 1;
        Host.Run(0.3f);
        Assert.Equal(1, fader.direction);
        Host.Run(0.3f);
        Assert.Equal(0, fader.direction);

        var effect = new GameObject("spark");
        effect.SetActive(false);
        var touchCamera = new GameObject("TouchCamera");
        touchCamera.transform.parent = new GameObject("TouchRoot").transform;
        touchCamera.AddComponent<Camera>();
        touchCamera.AddComponent<TouchEffect>().effectTouch = effect;
        // A tap at pixel (640, 540) places a clone of the inactive effect at (0, 2.5, 5). The
        // clone is gone 0.7 s later.
        Host.Tap(640f, 540f);
        Host.Frame();
        var spark = GameObject.Find("spark(Clone)");
        Assert.Equal(new Vector3(0f, 2.5f, 5f), spark.transform.position);
        Host.Run(0.7f);
        Assert.Null(GameObject.Find("spark(Clone)"));

        var banner = ViewTests.SceneObject<Banner_Cross_Control>("banner");
        Assert.True(banner.isVisible);
        // Moving the banner to x = 20 turns isVisible off after a frame.
        banner.transform.position = new Vector3(20f, 0f, 0f);
        Host.Frame();
        Assert.False(banner.isVisible);
    }

    [Fact]
    public void RateBackgroundSceneLoadAndKeyEraseFollowThePrefs()
    {
        // With ZeroRateAppMenu set to 1, v0 is shown and v1 hidden, and exactly one of green and
        // purple is active.
        PlayerPrefs.SetInt("ZeroRateAppMenu", 1);
        GameObject v0 = new GameObject("v0"), v1 = new GameObject("v1"), green = new GameObject("green"), purple = new GameObject("purple");
        ViewTests.SceneObject<Choose_Rate_Bkg>("bkg", b => { b.v0 = v0; b.v1 = v1; b.green = green; b.purple = purple; });
        Assert.Equal((true, false), (v0.activeSelf, v1.activeSelf));
        Assert.NotEqual(green.activeSelf, purple.activeSelf);

        int loaded = -1;
        SceneManager.sceneLoaded += (scene, mode) => loaded = scene.buildIndex;
        var tools = ViewTests.SceneObject<ScriptForTests>("tools");
        // GoToScene loads build index 1 on the next frame, and the background object is gone
        // afterwards.
        tools.GoToScene();
        Host.Frame();
        Assert.Equal(1, loaded);
        Assert.Null(GameObject.Find("bkg"));

        // The "go" message to delete_Keys erases the ZeroRateAppMenu key.
        ViewTests.SceneObject<delete_Keys>("keys").gameObject.SendMessage("go");
        Assert.False(PlayerPrefs.HasKey("ZeroRateAppMenu"));
    }
}
