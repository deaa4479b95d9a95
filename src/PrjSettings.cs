/*
 * Loads project-wide settings as a lazily created singleton asset from Resources and exposes a
 * brand plus one PrjPlatformSettings block per runtime platform. activePlatformSettings picks the
 * block for MgUnityHelper.platform out of a serialized dictionary. GetAssetNameToActivePlatform
 * combines that platform with the block's store to build platform-specific asset names.
 * PrjPlatformSettings is a set of inspector-visible switches for packages and debug modes, each a
 * property over a hidden serialized field. Reads go through instance, which falls back to a fresh
 * instance with default field values when loading throws.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FullInspector;

/// <summary>
/// Настройки проекта использующего пакет
/// Все настрйоки зависящие от платформы и объявлены в public PrjPlatformSettings activePlatformSettings
/// </summary>
public class PrjSettings : BaseScriptableObject<FullInspector.FullSerializerSerializer>
{

    /// <summary>Asset name</summary>
	const string assetName = "PrjSettings";

    /// <summary>Loading from Resources</summary>
	const string subPath = "Settings/";


    /// <summary>Singleton result</summary>
	private static PrjSettings _instance; 
    
    #region Static                
    /// <summary>
    /// Глобальный настройки.
    /// </summary>
    public static PrjSettings instance {

			// Loads the asset on first access and caches it. A null result is not cached, so the
			// next access tries the load again.
			get {
				try {
					if(_instance == null)
        	{
            // The path parts are Settings/ for the folder, PrjSettings for the name and .asset for
            // the extension.
            _instance = MgUnityHelper.CreateFromResources<PrjSettings>(subPath, assetName, ".asset");
        	}   
				}
				catch {
					// If loading throws, a new instance with default field values is used instead,
					// so callers receive an object that did not come from the asset.
					_instance = CreateInstance<PrjSettings>();
				} 	
				return _instance;
			}
		}

    #region Global methods
    /// <summary>
    /// Из переданного имени ассета создатём по платформа вариант
    /// Например для Resorurces.Load и AssetLoader.Load
    /// </summary>
    public static string GetAssetNameToActivePlatform(string assetName)
    {
      // Reads instance and the active platform's block, so it depends on that platform having an
      // entry in the settings dictionary.
      var appStore = instance.activePlatformSettings.appStore;

      // For example, an asset name Icon becomes Icon_<platform>_<store>, joining the current
      // platform and that platform's store with underscores.
      return assetName + "_" + MgUnityHelper.platform.ConvertToString() + "_" + appStore.ConvertToString();
    }

    #endregion

    #endregion
    /// <summary>
    /// Shown in the inspector, but only code inside this class can change it; the value is stored
    /// in _brand.
    /// </summary>
    [ShowInInspector, InspectorOrder(1.1)]
    public CyreDorBrand brand
    {
      get { return _brand; }
      private set { _brand = value; }
    }

    /// <summary>
    /// Computed on each read from MgUnityHelper.platform and kept out of serialization, so it
    /// reflects the running platform rather than a saved value.
    /// </summary>
    [ShowInInspector, InspectorOrder(1.2), NotSerialized]
    public CyreDorPlatform activeRuntimePlatform
    {
      get { return MgUnityHelper.platform; }
    }

    /// <summary>
    /// One block of package and debug switches, and PrjSettings keeps one block per platform. Each
    /// property shows a hidden serialized backing field declared further down, so the saved data
    /// lives in those fields.
    /// </summary>
    [System.Serializable]
    public class PrjPlatformSettings
    {
        #region General or Core dependency
        /// <summary>
        /// The store variant of this platform, which GetAssetNameToActivePlatform puts into
        /// platform-specific asset names. Unlike most switches here, it has a public setter.
        /// </summary>
        [ShowInInspector, InspectorOrder(1.1)]
        public CyreDorStore appStore
        {
            get { return _appStore; }
            set { _appStore = value; }
        }
        #endregion

        #region Mage packages        
        /// <summary>
        /// Defaults to true through _usingInputMT. Code outside this class can read the flag but
        /// not set it.
        /// </summary>
        [InspectorHeader("Mage packages")]
        [InspectorMargin(8)]
        [InspectorTooltip("MAGE_MT - InputMT для поддержки мультитач в проектах без мультитач")]
        [InspectorOrder(3.01)]
        [ShowInInspector]
        public bool usingInputMT
        {
          get { return _usingInputMT;  }
          private set { _usingInputMT = value; }
        }

        [InspectorOrder(3.11)]
        [ShowInInspector]
        public bool usingPush
        {
            get { return _usingPush; }
            private set { _usingPush = value; }
        }


        [InspectorOrder(3.21)]
        [ShowInInspector]
        [InspectorTooltip("MAGE_ADS - On/off Ads")]
        public bool usingAds
        {
            get { return _usingAds; }
            private set { _usingAds = value; }
        }
        #endregion

        #region 3rd party packages
        /// <summary>
        /// The package flags from here to usingYAM are false by default, except usingPlayMaker,
        /// usingAnima2d and usingUni2d, whose fields start true.
        /// </summary>
        [InspectorHeader("3rd party packages")]
        [InspectorMargin(8)]
        [InspectorOrder(6.11), ShowInInspector]
        [InspectorName("using IAP")]
        public bool usingIAP
        {
          get { return _usingIAP; }
          private set { _usingIAP = value; }
        }

        [InspectorOrder(6.21), ShowInInspector]
        [InspectorName("using Play Maker")]
        public bool usingPlayMaker
        {
          get { return _usingPlayMaker; }
          private set { _usingPlayMaker = value; }
        }

        [InspectorOrder(6.31), ShowInInspector]
        [InspectorName("using Anima 2d")]
        public bool usingAnima2d
        {
          get { return _usingAnima2d; }
          private set { _usingAnima2d = value; }
        }

        [InspectorOrder(6.41), ShowInInspector]
        [InspectorName("using Uni 2d")]
        public bool usingUni2d
        {
          get { return _usingUni2d; }
          private set { _usingUni2d = value; }
        }

        [InspectorOrder(6.51), ShowInInspector]
        public bool usingGalleryScreenshot
        {
          get { return _usingGalleryScreenshot; }
          private set { _usingGalleryScreenshot = value; }
        }

        /// <summary>
        /// usingOBB, usingFBA, usingFBDL and usingYAM have public setters, so code elsewhere may
        /// switch them at runtime on the block it holds.
        /// </summary>
        [InspectorOrder(6.61)]
        [InspectorName("using OBB")]
        [ShowInInspector]
        public bool usingOBB
        {
            get { return _usingOBB; }
            set { _usingOBB = value; }
        }

        [InspectorOrder(6.71)]
        [ShowInInspector]
        [InspectorName("using FireBase Analytics")]
        public bool usingFBA
        {
            get { return _usingFBA; }
            set { _usingFBA = value; }
        }

        [InspectorOrder(6.81)]
        [ShowInInspector]
        [InspectorName("using FireBase Dynamic Links")]
        public bool usingFBDL
        {
            get { return _usingFBDL; }
            set { _usingFBDL = value; }
        }

        [InspectorOrder(6.91)]
        [ShowInInspector]
        [InspectorName("using AppMetrika")]
        public bool usingYAM
        {
            // Reads and writes the _usingYAP field.
            get { return _usingYAP; }
            set { _usingYAP = value; }
        }
        #endregion

        #region Debug settings
        /// <summary>
        /// The debug flags from here down all start false and can only be set from inside this
        /// class.
        /// </summary>
        [InspectorHeader("Debug settings")]
        [InspectorMargin(8)]
        [InspectorTooltip("MAGE_FILE_LOG - запись сообщений unity console в файл Application.persistentDataPath/AppLogs.txt")]
        [InspectorOrder(20.01)]
        [ShowInInspector]
        public bool fileLog
        {
          get { return _fileLog; }
          private set { _fileLog = value; }
        }

        [InspectorOrder(20.11)]
        [InspectorTooltip("MAGE_DEBUG - расширенный вывод сообщений в консоль")]
        [ShowInInspector]
        public bool mageDebug
        {
          get { return _mageDebug ; }
          private set { _mageDebug = value ; }
        }

        [InspectorOrder(20.21)]
        [InspectorTooltip("MAGE_IAP_DEBUG - тестовый режим для проверки IAP")]
        [InspectorName("IAP Debug")]
        [ShowInInspector]
        public bool iapDebug
        {
          get { return _iapDebug ; }
          private set { _iapDebug = value ; }
        }

        [InspectorOrder(20.31)]
        [InspectorTooltip("MAGE_DLC_DEBUG - тестовый режим для проверки DLC")]
        [InspectorName("DLC Debug")]
        [ShowInInspector]
        public bool dlcDebug
        {
          get { return _dlcDebug; }
          private set { _dlcDebug = value; }
        }

        [InspectorOrder(20.41)]
        [InspectorTooltip("MAGE_PUSH_DEBUG - тестовый режим для проверки push notification")]
        [ShowInInspector]
        public bool pushDebug
        {
          get { return _pushDebug; }
          private set { _pushDebug = value; }
        }

        [InspectorOrder(20.51)]
        [InspectorTooltip("MAGE_FS_DEBUG - тестовый режим для проверки file starage")]
        [ShowInInspector]
        public bool fileStorageDebug
        {
          get { return _fileStorageDebug; }
          private set { _fileStorageDebug = value; }
        }

        [InspectorOrder(20.61)]
        [InspectorName("TV Debug")]
        [InspectorTooltip("MAGE_TV_DEBUG - test mode for TV")]
        [ShowInInspector]
        public bool tvDebug
        {
          get { return _tvDebug; }
          private set { _tvDebug = value; }
        }

        [InspectorOrder(20.73)]
        [InspectorName("Prefs Debug")]
        [InspectorTooltip("MAGE_PREFS_DEBUG - test mode for local prefs")]
        [InspectorMargin(4)]
        [ShowInInspector]
        public bool prefsDebug
        {
          get { return _prefsDebug; }
          private set { _prefsDebug = value; }
        }
        #endregion

        /// <summary>
        /// MemberwiseClone copies every field, and the bool fields are copied by value, so flipping
        /// a flag on the copy leaves the source block unchanged.
        /// </summary>
        public PrjPlatformSettings ShallowCopy()
        {
            return (PrjPlatformSettings)this.MemberwiseClone();
        }

        #region fields & serializate
        /// <summary>
        /// These are the backing fields: the inspector shows only the properties above, and these
        /// hidden fields hold what is saved with the asset.
        /// </summary>
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(1)]
        private CyreDorStore _appStore = CyreDorStore.std;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(3)]
        private bool _usingInputMT = true;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(3.1)]
        private bool _usingPush;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(3.2)]
        private bool _usingAds;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.1)]
        private bool _usingIAP;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.2)]
        private bool _usingPlayMaker = true;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.3)]
        private bool _usingAnima2d = true;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.4)]
        private bool _usingUni2d = true;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.5)]
        private bool _usingGalleryScreenshot;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.6)]
        private bool _usingOBB;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.7)]
        private bool _usingFBA;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.8)]
        private bool _usingFBDL;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(6.9)]
        private bool _usingYAP;

        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(20.00)]
        private bool _fileLog;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(20.10)]
        private bool _mageDebug;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(20.20)]
        private bool _iapDebug;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(20.30)]
        private bool _dlcDebug;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(20.40)]
        private bool _pushDebug;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(20.50)]
        private bool _fileStorageDebug;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(20.60)]
        private bool _tvDebug;
        [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(20.72)]
        private bool _prefsDebug;
        #endregion
    }


    #region Prorp by Activae Platform
    /// <summary>
    /// The block edited in the inspector and read by code is the one for the current
    /// MgUnityHelper.platform, so in the editor it follows whatever platform the helper reports
    /// there.
    /// </summary>
    [InspectorHeader("Platform dependency settings"), InspectorOrder(2.1)]
    [InspectorMargin(16), InspectorDivider]
    [ShowInInspector]
    public PrjPlatformSettings activePlatformSettings
    {
      get
      {
        var platform = MgUnityHelper.platform;
        // Indexes the dictionary directly, so an entry for the current platform must exist before
        // this is read.
        return _platformSettings[platform];
      }

      private set
      {
        var platform = MgUnityHelper.platform;
        // Stores the new block under the current platform through SafeSet.
        _platformSettings.SafeSet(platform, value);
      }
    }
    #endregion

    #region fields & serializate
    /// <summary>
    /// Defaults to MAGE and is exposed read-only to code outside the class through brand.
    /// </summary>
    [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(1)]
    private CyreDorBrand _brand = CyreDorBrand.MAGE;
    /// <summary>
    /// A block built from the field initializers: the store is std, InputMT, PlayMaker, Anima2d and
    /// Uni2d are on, and every other switch is off.
    /// </summary>
    [UnityEngine.SerializeField, InspectorHidePrimary, InspectorMargin(16),InspectorOrder(0.05) ]
    private PrjPlatformSettings _defaultSettings = new PrjPlatformSettings();
    /// <summary>
    /// Per-platform blocks keyed by platform. The dictionary has no initializer, so its contents
    /// come from the loaded asset.
    /// </summary>
    [UnityEngine.SerializeField, InspectorHidePrimary, InspectorOrder(2)]
    private Dictionary<CyreDorPlatform, PrjPlatformSettings> _platformSettings;
    #endregion

}
