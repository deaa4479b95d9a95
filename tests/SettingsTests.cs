/*
 * Loads the shipped settings for the Android Google store, then checks the rules the settings
 * classes apply to their private fields, which the tests set by reflection. AppInformation picks
 * the full-version id and decides whether it is tracked. UISettings fills in the
 * supported-language map and accepts or rejects a default language. PromoSettings returns delays
 * that RemoteSettings values override.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MTK.Services.CrossPromotion;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    public SettingsTests()
    {
        Host.Reset();
    }

    [Fact]
    public void ShippedSettingsLoadByPlatformAndStore()
    {
        Assert.Equal(CyreDorStore.google, PrjSettings.instance.activePlatformSettings.appStore);
        // The asset name is "AppSettings" followed by the platform and store.
        Assert.Equal("AppSettings_android_google", AppSettings.assetFullName);

        var appInfo = AppSettings.instance.appInfo;
        Assert.Equal("com.example.drawing.lite", appInfo.bundleIdentifier);
        Assert.Equal("market://details?id=com.example.drawing.full", appInfo.GetFullVersionUri());
    }

    // Shipped ids: prefix com.example.drawing, short ids lite (free), full (paid), plus (freemium).
    static AppSettings.AppInformation Info(CyreDorType type, bool liteFull, bool track)
    {
        // Fills private fields by reflection, so fullVersionAppId and trackFullVersion are worked
        // out from them as in a loaded asset.
        var info = new AppSettings.AppInformation();
        Set(info, "_prefixBundleId", new Dictionary<CyreDorType, string>
        {
            { CyreDorType.free, "com.example.drawing" },
            { CyreDorType.paid, "com.example.drawing" },
            { CyreDorType.freemium, "com.example.drawing" }
        });
        Set(info, "_shortBundleIds", new Dictionary<CyreDorType, string>
        {
            { CyreDorType.free, "lite" }, { CyreDorType.paid, "full" }, { CyreDorType.freemium, "plus" }
        });
        Set(info, "_activeAppType", type);
        Set(info, "_usingLiteFullModel", liteFull);
        Set(info, "_trackFullVersion", track);
        return info;
    }

    static void Set(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(target, value);
    }

    /// <summary>
    /// Only freemium without the lite/full model gives the "plus" id; every other row gives the
    /// paid "full" id.
    /// </summary>
    [Theory]
    [InlineData(CyreDorType.free, true, "com.example.drawing.full")]
    [InlineData(CyreDorType.free, false, "com.example.drawing.full")]
    [InlineData(CyreDorType.freemium, true, "com.example.drawing.full")]
    [InlineData(CyreDorType.freemium, false, "com.example.drawing.plus")]
    public void FullVersionIsPaidUnlessFreemiumWithoutLiteFull(CyreDorType type, bool liteFull, string expected)
    {
        Assert.Equal(expected, Info(type, liteFull, false).fullVersionAppId);
    }

    /// <summary>
    /// Tracking is on only when the type is free or freemium and both flags are set. A paid type,
    /// or either flag off, turns it off.
    /// </summary>
    [Theory]
    [InlineData(CyreDorType.free, true, true, true)]
    [InlineData(CyreDorType.freemium, true, true, true)]
    [InlineData(CyreDorType.paid, true, true, false)]
    [InlineData(CyreDorType.free, false, true, false)]
    [InlineData(CyreDorType.free, true, false, false)]
    public void FullVersionIsTrackedOnlyByLiteEditions(CyreDorType type, bool liteFull, bool track, bool expected)
    {
        Assert.Equal(expected, Info(type, liteFull, track).trackFullVersion);
    }

    [Fact]
    public void SupportedLangIsCompletedWithEnglishOn()
    {
        // The map lists en (off) and ru (on). supportedLang returns one entry per enum value, with
        // en forced on, ru kept, and unlisted ones such as fr off.
        var ui = new AppSettings.UISettings();
        Set(ui, "_supportedLang", new Dictionary<CyreDorUILang, bool> { { CyreDorUILang.en, false }, { CyreDorUILang.ru, true } });

        var langs = ui.supportedLang;
        Assert.Equal(Enum.GetValues(typeof(CyreDorUILang)).Length, langs.Count);
        Assert.True(langs[CyreDorUILang.en]);
        Assert.True(langs[CyreDorUILang.ru]);
        Assert.False(langs[CyreDorUILang.fr]);
    }

    // Every language listed, only the given ones on, so that supportedLang keeps it as is.
    static Dictionary<CyreDorUILang, bool> Languages(params CyreDorUILang[] on)
    {
        var langs = new Dictionary<CyreDorUILang, bool>();
        foreach (CyreDorUILang lang in Enum.GetValues(typeof(CyreDorUILang)))
        {
            // A language is on only if it appears in the given array.
            langs[lang] = Array.IndexOf(on, lang) >= 0;
        }
        return langs;
    }

    static void SetDefaultLang(AppSettings.UISettings ui, CyreDorUILang lang)
    {
        typeof(AppSettings.UISettings).GetProperty("defaultLang").SetValue(ui, lang);
    }

    [Fact]
    public void DefaultLangFollowsSupportedLanguages()
    {
        // English supported: only English is accepted.
        var ui = new AppSettings.UISettings();
        SetDefaultLang(ui, CyreDorUILang.ru);
        // The refused ru leaves en and logs a message containing "no suppoerted value".
        Assert.Equal(CyreDorUILang.en, ui.defaultLang);
        Assert.Contains(Host.Log, l => l.Contains("no suppoerted value"));

        // English not supported: a supported other language is accepted, an unsupported one is not.
        Set(ui, "_supportedLang", Languages(CyreDorUILang.ru));
        SetDefaultLang(ui, CyreDorUILang.ru);
        Assert.Equal(CyreDorUILang.ru, ui.defaultLang);
        // defaultLangStr gives the enum name, here "ru".
        Assert.Equal("ru", ui.defaultLangStr);
        SetDefaultLang(ui, CyreDorUILang.fr);
        Assert.Equal(CyreDorUILang.ru, ui.defaultLang);

        // Single-language app: any language but English is taken as is.
        Set(ui, "_isMultiLang", false);
        SetDefaultLang(ui, CyreDorUILang.fr);
        Assert.Equal(CyreDorUILang.fr, ui.defaultLang);
    }

    [Fact]
    public void RemoteSettingsOverrideThePromoDelays()
    {
        var promo = new AppSettings.PromoSettings();
        // Defaults are 60 and 120. After the RemoteSettings.Set calls the same instance returns 15
        // and 30.5, so the values are read at each access, not fixed at construction.
        Assert.Equal(60, promo.loadNewLangDelay);
        Assert.Equal(120f, promo.unloadUnusedPromoDelay);

        RemoteSettings.Set(CrossConstants.loadNewLangDelayRSKey, 15);
        RemoteSettings.Set(CrossConstants.unloadUnusedPromoDelayRSKey, 30.5f);
        Assert.Equal(15, promo.loadNewLangDelay);
        Assert.Equal(30.5f, promo.unloadUnusedPromoDelay);
    }
}
