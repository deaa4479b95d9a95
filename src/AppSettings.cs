/*
 * Provides the AppSettings scriptable object as a singleton that is loaded from Resources on first
 * access. It gathers the nested settings groups (scenes, push, cross promotion, DLC, IAP, UI,
 * effects, storage, app info and others), each placed in a FullInspector category. Per-app-type
 * push settings are resolved through appInfo.activeAppType. Capitalized obsolete properties
 * forward to the lowercase fields.
 */
using System;
using System.Collections.Generic;
using FullInspector;
using UnityEngine;
using MTK.Services.CrossPromotion;
using MTK.Services.DynamicLinks;

public partial class AppSettings : BaseScriptableObject<FullSerializerSerializer>
{
    #region AppConfig

    /// <summary>
    /// Base asset name; PrjSettings turns it into the platform-specific name used for loading.
    /// </summary>
    private const string assetName = "AppSettings";

    private const string subPath = "Settings/";

    private static string assetNameSuffix
    {
        // The platform-specific part alone, obtained by passing an empty base name.
        get { return PrjSettings.GetAssetNameToActivePlatform(string.Empty); }
    }

    public static string assetFullName
    {
        get { return PrjSettings.GetAssetNameToActivePlatform(assetName); }
    }

    private static AppSettings _instance;

    public static AppSettings instance
    {
        get
        {
            try
            {
                // Loads "Settings/" plus the platform asset name with the ".asset" extension;
                // while the result is null, every read tries the load again.
                if (_instance == null)
                {
                    _instance =
                        MgUnityHelper.CreateFromResources<AppSettings>(subPath, assetFullName, ".asset");
                }
            }
            catch
            {
                // Any exception from loading yields a fresh in-memory instance with default
                // values, which is cached and not saved as an asset.
                _instance = CreateInstance<AppSettings>();
            }

            return _instance;
        }
    }
    #endregion

    #region AppConsts
    /// <summary>
    /// Fetched from PrjSettings on the first read of usingInputMT and not refreshed afterwards.
    /// </summary>
    private PrjSettings.PrjPlatformSettings _prjActivePlatformSettings;

    [InspectorDivider]
    [InspectorHeader("Multi Touch")]
    [InspectorOrder(48)]
    [InspectorMargin(12)]
    [InspectorTooltip("для поддержки проектов без мультитач")]
    [InspectorCategory("App Info")]
    [ShowInInspector]
    public bool usingInputMT
    {
        get
        {
            if (_prjActivePlatformSettings == null)
            {
                _prjActivePlatformSettings = PrjSettings.instance.activePlatformSettings;
            }
            return _prjActivePlatformSettings.usingInputMT;
        }
    }

    [InspectorHeader("Fuzzy logic")]
    [InspectorOrder(21.2)]
    [InspectorMargin(20)]
    [InspectorCategory("Services")]
    [ShowInInspector]
    public FuzzyRunServicesSettings fuzzyRunServices;

    [InspectorDivider]
    [InspectorHeader("Active Runtime Platform")]
    [InspectorOrder(49)]
    [InspectorCategory("Services")]
    [InspectorCategory("App Info")]
    [InspectorMargin(12)]
    [NotSerialized]
    [ShowInInspector]
    public CyreDorPlatform activePlatform
    {
        // Read live from MgUnityHelper on every access; it is not stored with the asset.
        get { return MgUnityHelper.platform; }
    }

    /// <summary>
    /// Configuration scenes
    /// </summary>
    [InspectorDivider]
    [InspectorHeader("Конфигурация сцен")]
    [InspectorCategory("Scene")]
    [InspectorTooltip("Параметры конфигурации сцен")]
    [InspectorOrder(50)]
    [InspectorMargin(20)]
    [ShowInInspector]
    public SceneSettings scene;

    [System.Obsolete("use field: scene")]
    [InspectorHidePrimary]
    public SceneSettings Scene
    {
        get { return scene; }
    }
    #endregion

    [InspectorMargin(20)]
    [InspectorHeader("Push Notification Service")]
    [InspectorOrder(10.3)]
    [InspectorName("PNSList")]
    [InspectorCategory("Services")]
    [ShowInInspector]
    public Dictionary<CyreDorType, PNSSettings> pnsList
    {
        get { return _pnsList; }
        private set { _pnsList = value; }
    }

    [InspectorHidePrimary]
    [SerializeField] private Dictionary<CyreDorType, PNSSettings> _pnsList;

    public PNSSettings pns
    {
        // Indexes by appInfo.activeAppType, so appInfo and _pnsList must be set and contain that
        // type, or the read throws.
        get { return _pnsList[appInfo.activeAppType]; }
    }

    [InspectorMargin(20)]
    [InspectorHeader("AppMetrika")]
    [ShowInInspector]
    [InspectorCategory("Services")]
    [InspectorOrder(21.2112)]
    public AppMetrikaSettings appMetrikaSettings;

    [InspectorMargin(20)]
    [InspectorHeader("FireBase")]
    [ShowInInspector]
    [InspectorCategory("Services")]
    [InspectorOrder(21.211)]
    public FireBaseSettings fireBaseSettings;

    [InspectorMargin(20)]
    [InspectorHeader("AppLinks - ссылки для перекрестного продвижения")]
    [InspectorOrder(10.1)]
    [ShowInInspector]
    [InspectorCategory("Services")]
    public Dictionary<string, AppDomainSettings> appDomain
    {
        // Keyed by domain string, with one AppDomainSettings per domain.
        get { return _appDomains; }
        private set { _appDomains = value; }
    }

    [InspectorHidePrimary]
    [SerializeField] private Dictionary<string, AppDomainSettings> _appDomains;

    [InspectorOrder(10.11)]
    [InspectorCategory("Services")]
    [InspectorTooltip("При выходе из фона обновлять статус AppLinks")]
    [ShowInInspector]
    public bool refreshAppLinksWhenOnPause = true;

    [InspectorOrder(10)]
    [InspectorMargin(20)]
    [InspectorHeader("Downloadable content(DLC)")]
    [InspectorName("DLC")]
    [InspectorCategory("Services")]
    [ShowInInspector]
    public DLCSettings dlc;

    /// <summary>
    /// Obsolete alias that forwards to dlc; CP, IAP, UI, Effect and Scene follow the same pattern
    /// for their fields.
    /// </summary>
    [System.Obsolete("use field: dlc")]
    [InspectorHidePrimary]
    public DLCSettings DLC
    {
        get { return dlc; }
    }

    [InspectorCategory("Services")]
    [InspectorMargin(20)]
    [InspectorHeader("Cross-promotion service (CP)")]
    [InspectorName("CP")]
    [InspectorOrder(20.1)]
    [ShowInInspector]
    public CPSettings cp;

    [System.Obsolete("use field: cp")]
    [InspectorHidePrimary]
    public CPSettings CP
    {
        get { return cp; }
    }

    [InspectorMargin(20)]
    [InspectorHeader("Cross promotion")]
    [InspectorName("Promo")]
    [InspectorOrder(30)]
    [ShowInInspector]
    [InspectorCategory("Services")]
    public PromoSettings promo;

    [InspectorHeader("DynamicLinks Settings ")]
    [InspectorOrder(21.1)]
    [InspectorMargin(20)]
    [InspectorName("Dynamic Links")]
    [ShowInInspector]
    [InspectorCategory("Services")]
    public DynamicLinksSettings dynamicLinks;

    [InspectorHeader("File storage services")]
    [InspectorOrder(50)]
    [InspectorMargin(20)]
    [ShowInInspector]
    [InspectorCategory("Services")]
    public FileStorageSettings FileStorage;

    [InspectorName("IAP")]
    [InspectorCategory("Services")]
    [InspectorMargin(20)]
    [InspectorHeader("IAP: in-app purchases")]
    [InspectorOrder(10.2)]
    [ShowInInspector]
    public IAPSettings iap;

    [System.Obsolete("use field: iap")]
    [InspectorHidePrimary]
    public IAPSettings IAP
    {
        get { return iap; }
    }


    [InspectorName("UI")]
    [InspectorCategory("UI")]
    [InspectorMargin(20)]
    [InspectorHeader("Параметры UI: язык, Resources, UIView")]
    [InspectorOrder(30)]
    [ShowInInspector]
    public UISettings ui;

    [System.Obsolete("use field: ui")]
    [InspectorHidePrimary]
    public UISettings UI
    {
        get { return ui; }
    }

    [InspectorCategory("UI")]
    [InspectorMargin(20)]
    [InspectorHeader("Параметры Effects: fading")]
    [InspectorOrder(30.1)]
    [ShowInInspector]
    public EffectSettings effect;

    [System.Obsolete("use field: effect")]
    [InspectorHidePrimary]
    public EffectSettings Effect
    {
        get { return effect; }
    }

    #region InspectorHeader AppInfomation
    /* Общие настройки параметров приложения */

    [InspectorCategory("App Info")]
    [InspectorHeader("Параметры Application")]
    [InspectorMargin(16)]
    [InspectorOrder(1)]
    [ShowInInspector]
    public AppInformation appInfo;

    #endregion
}
