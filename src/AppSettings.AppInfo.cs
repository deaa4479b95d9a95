/*
 * Holds per-app-type identity settings that are edited in the FullInspector inspector. Most values
 * sit in dictionaries keyed by CyreDorType, and the public properties read and write the entry for
 * _activeAppType, so changing that one field switches every such property at once. Bundle
 * identifiers are built by joining a prefix and a short id with a dot, or with a ".*" wildcard
 * when the short id is empty. App ids, URL schemes and full or lite ids are all derived from those
 * identifiers. Some dictionaries are created on first access, others are indexed directly, and a
 * few derived strings are cached after their first read.
 */
using System;
using System.Collections.Generic;
using FullInspector;
using UnityEngine;

using Debug = UnityEngine.Debug;

public partial class AppSettings
{
    [Serializable]
    public partial class AppInformation
    {
        /// <summary>
        /// Product name for each app type, reached only through productName for the active type.
        /// </summary>
        [InspectorHidePrimary]
        [InspectorOrder(1.1)]
        [SerializeField]
        private Dictionary<CyreDorType, string> _productNames;

        /// <summary>
        /// Selects which entry of every per-type dictionary the properties below use; the default
        /// is paid.
        /// </summary>
        [InspectorHidePrimary]
        [InspectorOrder(1.2)]
        [SerializeField]
        private CyreDorType _activeAppType = CyreDorType.paid;

        /// <summary>
        /// Version strings per app type; the bundleVersion setter stores them in re-formatted form.
        /// </summary>
        [InspectorHidePrimary]
        [InspectorOrder(1.3)]
        [SerializeField]
        private Dictionary<CyreDorType, string> _bundleVersions;

        [InspectorHidePrimary]
        [InspectorOrder(2.1)]
        [SerializeField]
        private bool _prerenderedIcon = true;

        /// <summary>
        /// Short bundle id per app type; when null, the short-id helpers below fill it with
        /// placeholders through __InitShortBundlesId.
        /// </summary>
        [InspectorHidePrimary]
        [InspectorOrder(2.3)]
        [SerializeField]
        private Dictionary<CyreDorType, string> _shortBundleIds;

        /// <summary>
        /// Never created on demand, so every lookup below needs the requested type to be present
        /// already.
        /// </summary>
        [InspectorHidePrimary]
        [InspectorOrder(2.35)]
        [SerializeField]
        private Dictionary<CyreDorType, string> _prefixBundleId;

        /// <summary>
        /// Written once through UpdateAppTag; later tags are ignored.
        /// </summary>
        [InspectorHidePrimary]
        [InspectorOrder(2.42)]
        [SerializeField]
        private string _appTag;

        [InspectorHidePrimary]
        [InspectorOrder(3.1)]
        [SerializeField]
        private Dictionary<CyreDorType, string> _appIds;

        [InspectorHidePrimary]
        [InspectorOrder(3.15)]
        [SerializeField]
        private bool _usingLiteFullModel = true;

        [InspectorHidePrimary]
        [InspectorOrder(3.17)]
        [SerializeField]
        private bool _trackFullVersion;

        /// <summary>
        /// Not serialized, so the cache is empty after each load and is rebuilt from
        /// fullVersionAppId on the next read.
        /// </summary>
        [NonSerialized]
        private string _fullVersionAppUrlScheme = string.Empty;

        /// <summary>
        /// Cache for activeAppTypeStr, filled on first read.
        /// </summary>
        private string _activeAppTypeStr;

        public AppInformation()
        {
        }

        #region Product Name

        // компания-разработчик
        [InspectorOrder(1.1)]
        [ShowInInspector]
        public string companyName
        {
            // A fixed value returned on every read; nothing is stored.
            get { return "BrideTia Ltd."; }
        }

        // короткое имя продукта
        [InspectorOrder(1.11)]
        [ShowInInspector]
        public string productName
        {
            get
            {
                // Creating the dictionary here means a null left by deserialization does not throw
                // on read.
                if (_productNames == null)
                {
                    _productNames = new Dictionary<CyreDorType, string>();
                }
                // Looks up the active type's entry, passing "dummy" as the fallback value.
                return _productNames.SafeGet(_activeAppType, "dummy");
            }
            set
            {
                if (_productNames == null)
                {
                    _productNames = new Dictionary<CyreDorType, string>();
                }
                // Writes only the active type's entry; the other types keep their names.
                _productNames.SafeSet(_activeAppType, value);
            }
        }
        #endregion

        #region AppType [InspectorHeader("AppType")]
        /* Выбранный тип продукта */

        [InspectorOrder(1.21)]
        [ShowInInspector]
        [InspectorMargin(12)]
        public CyreDorType activeAppType
        {
            get { return _activeAppType; }
            private set
            {
                _activeAppType = value;
            }
        }

        /* Преобразовать из AppBundleVersion в единое*/

        System.Version GetVersion(string ver)
        {
            return MgCommonUtils.GetAppVersion(ver);
        }

        int GetBundleCode(System.Version version)
        {
            return MgCommonUtils.GetAppBundleCode(version);
        }

        public int assetBundleCode
        {
            get
            {
                if (_bundleVersions == null)
                {
                    _bundleVersions = new Dictionary<CyreDorType, string>();
                }

                string bundleVersion = _bundleVersions.SafeGet(activeAppType, "1.0.0.0");
                var version = GetVersion(bundleVersion);
                return MgCommonUtils.GetAssetBundleCode(version);
            }
        }

        [InspectorOrder(1.31)]
        [ShowInInspector]
        public string bundleVersion
        {
            get
            {
                if (_bundleVersions == null)
                {
                    _bundleVersions = new Dictionary<CyreDorType, string>();
                }
                return _bundleVersions.SafeGet(_activeAppType, "1.0.0.0");
            }

            private set
            {
                if (_bundleVersions == null)
                {
                    _bundleVersions = new Dictionary<CyreDorType, string>();
                }
                var ver = GetVersion(value);
                // Rebuilds the string from the parsed Version's Major, Minor, Build and Revision,
                // so the stored text is what GetVersion produced rather than the raw input.
                string vstr = ver.Major + "." + ver.Minor + "." + ver.Build + "." + ver.Revision;
                _bundleVersions.SafeSet(_activeAppType, vstr);
            }
        }

        /// <summary>
        /// Goes through the bundleVersion setter so the same parsing and re-formatting apply, and
        /// it updates only the active type's entry.
        /// </summary>
        public void UpdateBuildVersion(string newVersion, bool updatePlayerSetings = true)
        {
            bundleVersion = newVersion;
        }

        #endregion

        #region PrerenderedIcon [InspectorHeader("Prerendered icon")]
        /* Тип иконки в AppStore для iOS */

        [InspectorDivider]
        [InspectorMargin(12)]
        [InspectorOrder(2.11)]
        [ShowInInspector]
        public bool prerenderedIcon
        {
            get { return _prerenderedIcon; }
            private set { _prerenderedIcon = value; }
        }
        #endregion

        #region ShortBundleId
        /* Специфические части BundleIdentifier для всех типов приложений */

        private void __InitShortBundlesId()
        {
            // Replaces the whole dictionary with entries for freemium, paid and free, each being
            // "dummy" followed by the type's string form; callers invoke it only when the
            // dictionary is null.
            _shortBundleIds =
                new Dictionary<CyreDorType, string>
                {
                    { CyreDorType.freemium, "dummy" + CyreDorType.freemium.ConvertToString() },
                    { CyreDorType.paid, "dummy" + CyreDorType.paid.ConvertToString() },
                    { CyreDorType.free, "dummy" + CyreDorType.free.ConvertToString() }
                };
        }

        [InspectorDivider]
        [InspectorMargin(8)]
        [InspectorOrder(2.31)]
        [ShowInInspector]
        public string shortBundleId
        {
            // Indexes directly with no on-demand creation, so a null dictionary or a missing
            // active-type key throws.
            get { return _shortBundleIds[_activeAppType]; }
            private set { _shortBundleIds[_activeAppType] = value; }
        }

        [InspectorOrder(2.36)]
        [ShowInInspector]
        public string prefixBundleId
        {
            // Same direct indexing as shortBundleId: the active type must already be in
            // _prefixBundleId.
            get { return _prefixBundleId[activeAppType]; }
            private set { _prefixBundleId[activeAppType] = value; }
        }

        public string GetPrefixBundleId(CyreDorType appType)
        {
            return _prefixBundleId[appType];
        }

        public string GetLowerInvariantPrefixBundleId()
        {
            // Lowercases with the invariant culture, so the result does not depend on the device
            // locale.
            return _prefixBundleId[activeAppType].ToLowerInvariant();
        }

        [InspectorDivider]
        [InspectorMargin(12)]
        [InspectorHeader("Application Bundle Identifier:")]
        [InspectorOrder(2.4)]
        [InspectorIndent]
        [InspectorTooltip("!C BundleIdentifier = prefixBundleId + shortBundleId")]
        [ShowInInspector]
        [NotSerialized]
        public string bundleIdentifier
        {
            get
            {
                string sbid = shortBundleId;
                // Example: prefix "p" with short id "s" gives "p.s"; with a null or empty short id
                // it gives "p.*".
                return string.IsNullOrEmpty(sbid) ? prefixBundleId + ".*" : prefixBundleId + "." + sbid;
            }
        }

        [InspectorHeader("Application tag")]
        [InspectorOrder(2.425)]
        [InspectorIndent]
        [ShowInInspector]
        [NotSerialized]
        public string appTag
        {
            get
            {
                return _appTag;
            }
            private set
            {
                _appTag = value;
            }
        }

        public void UpdateAppTag(string tag)
        {
            // The first non-empty tag wins: after "a", a call with "b" keeps "a", and null or
            // empty tags are always ignored.
            if (string.IsNullOrEmpty(tag) || !string.IsNullOrEmpty(_appTag))
            {
                return;
            }

            _appTag = tag;
        }
        #endregion

        #region Получение ID продукта

        /// <summary>
        /// Works for any app type, not only the active one; a null short-id dictionary yields the
        /// wildcard form, but the prefix lookup still needs the type to be present.
        /// </summary>
        public string GetBundleIdentifier(CyreDorType appType)
        {
            if (_shortBundleIds == null)
            {
                return GetPrefixBundleId(appType) + ".*";
            }
            var sbid = _shortBundleIds.SafeGet(appType, string.Empty);
            return string.IsNullOrEmpty(sbid) ? GetPrefixBundleId(appType) + ".*" : GetPrefixBundleId(appType) + "." + sbid;
        }
        #endregion

        #region AppIds
        /* Идентификаторы продуктов в AppStore */

        [InspectorOrder(3.11)]
        [InspectorTooltip("App ID приложения используется при поиске в AppStore, etc.")]
        [ShowInInspector]
        [InspectorDivider]
        [InspectorMargin(12)]
        [InspectorHeader("Application ID:")]
        [InspectorIndent]
        public string appId
        {
            // Mirrors bundleIdentifier, and the setter discards every write, so the id can only
            // change through the prefix and short id.
            get { return bundleIdentifier; }
            private set
            {
            }
        }

        public string appUrlScheme
        {
            get { return appId; }
        }

        public string activeAppTypeStr
        {
            get
            {
                if (_activeAppTypeStr == null)
                {
                    // Computed once; later changes to _activeAppType do not refresh this cached
                    // string.
                    _activeAppTypeStr = _activeAppType.ConvertToString();
                }
                return _activeAppTypeStr;
            }
        }

        [InspectorOrder(3.16)]
        [InspectorDivider]
        [InspectorMargin(12)]
        [InspectorName("Using Lite-Full Model")]
        [InspectorIndent]
        [ShowInInspector]
        public bool usingLiteFullModel
        {
            get { return _usingLiteFullModel; }
            private set { _usingLiteFullModel = value; }
        }
        [InspectorOrder(3.18)]
        [InspectorMargin(12)]
        [InspectorShowIf("usingLiteFullModel")]
        [InspectorHeader("Отслеживать наличие полной врсии на устройстве")]
        [InspectorIndent]
        [ShowInInspector]
        public bool trackFullVersion
        {
            // Example: stored flag true, lite-full model on and active type free gives true; the
            // same with active type paid gives false.
            get { return (_trackFullVersion && _usingLiteFullModel) && (this.activeAppType != CyreDorType.paid);  }
            // Stores the combined value, so assigning true while the active type is paid or the
            // lite-full model is off stores false.
            private set { _trackFullVersion = (value && _usingLiteFullModel) && (this.activeAppType != CyreDorType.paid); }
        }

        [InspectorComment(CommentType.Warning, "App ID полной версии приложения!")]
        [InspectorOrder(3.2)]
        [InspectorMargin(12)]
        [InspectorTooltip("Используется в Lite версии: GetFullVersion, etc.!")]
        [ShowInInspector]
        [InspectorShowIf("usingLiteFullModel")]
        [InspectorIndent]
        public string fullVersionAppId
        {
            get
            {
                // Lite-full model on gives the paid identifier; model off gives paid for free or
                // paid and the freemium identifier only when the active type is freemium.
                return (usingLiteFullModel || (activeAppType != CyreDorType.freemium))
                    ? GetBundleIdentifier(CyreDorType.paid)
                    // для кросс-продвижения во freemium версии - приходится выключать liteFullVersion.
                    // Фиктиво в этом случае возвращаем полную версию
                    : GetBundleIdentifier(CyreDorType.freemium);
            }
            private set { }
        }

        [InspectorShowIf("usingLiteFullModel")]
        [InspectorComment(CommentType.Warning, "App ID лайт версии приложения!")]
        [ShowInInspector]
        [InspectorMargin(12)]
        [InspectorIndent]
        [InspectorOrder(3.21)]
        public string liteVersionAppId
        {
            get
            {
                // Returns the free identifier unless the active type is freemium, in which case it
                // returns freemium's own identifier.
                return activeAppType != CyreDorType.freemium
                    ? GetBundleIdentifier(CyreDorType.free)
                    // для кросс-продвижения во freemium версии - приходится выключать liteFullVersion.
                    // В этом случае возвращаем ту-же версию !
                    : GetBundleIdentifier(CyreDorType.freemium);
            }
            private set { }
        }

        public string GetFullVersionUri()
        {
            // Always uses the paid identifier, without the usingLiteFullModel and freemium
            // branching that fullVersionAppId applies; the URI is built by MgCommonUtils.
            string fullVersionId = GetBundleIdentifier(CyreDorType.paid);

            return MgCommonUtils.GetAppStoreUriWithoutRef(fullVersionId);
        }

        [NotSerialized]
        public string fullVersionAppUrlScheme
        {
            get
            {
                // An empty string counts as unset, so an empty fullVersionAppId would be
                // recomputed on every read.
                if (string.IsNullOrEmpty(_fullVersionAppUrlScheme))
                {
                    _fullVersionAppUrlScheme = this.fullVersionAppId;
                }
                return _fullVersionAppUrlScheme;
            }
        }

        public string GetFullVersionAppUrl()
        {
            return fullVersionAppUrlScheme;
        }

        public string fullVersionShortBundleId
        {
            get
            {
                /*  Для Free версии - полная версия = InApp, поэтому такой расклад */
                if (_shortBundleIds == null)
                {
                    __InitShortBundlesId();
                }
                // Returns the freemium short id only when the lite-full model is on and the active
                // type is freemium; otherwise it returns paid's.
                return ((_usingLiteFullModel && _activeAppType == CyreDorType.freemium)
                        ? _shortBundleIds[CyreDorType.freemium]
                        : _shortBundleIds[CyreDorType.paid]);
            }
        }

        public string liteVersionShortBundleId
        {
            get
            {
                if (_shortBundleIds == null)
                {
                    __InitShortBundlesId();
                }

                // Always returns the free type's entry, whatever the active type.
                return _shortBundleIds[CyreDorType.free];
            }
        }

        private string GetShortBundleId(CyreDorType appType)
        {
            if (_shortBundleIds == null)
            {
                __InitShortBundlesId();
            }

            // Fills placeholders when the dictionary is null, then indexes directly, so a type
            // missing from a loaded dictionary throws.
            return _shortBundleIds[appType];
        }

        public bool IsCurrentAppProduct(string shortBundleId)
        {
            if (_shortBundleIds == null)
            {
                __InitShortBundlesId();
            }
            // Compares against the free, freemium and paid short ids in that order and returns
            // true on the first match.
            string ssbid = _shortBundleIds[CyreDorType.free];
            if (ssbid == shortBundleId)
            {
                return true;
            }
            ssbid = _shortBundleIds[CyreDorType.freemium];
            if (ssbid == shortBundleId)
            {
                return true;
            }
            ssbid = _shortBundleIds[CyreDorType.paid];
            return ssbid == shortBundleId;
        }

        #endregion

        #region Для сборки: isAndroid, isAndroidOBB, bundleCode

        [NotSerialized]
        public bool isAndroid
        {
            // A constant; the Google fields in AppInformation use it in InspectorShowIf, so they
            // are always shown.
            get { return true; }
        }

        [NotSerialized]
        public bool isAndroidOBB
        {
            // Constant false; nothing is stored.
            get { return false; }
        }
        #endregion
    }
}
