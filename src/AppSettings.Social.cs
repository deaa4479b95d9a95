/*
 * Adds Google-related per-app-type values to AppInformation: a project number, a public key and
 * the APK expansion (split binary) flag, each read and written for the active app type. The two
 * string dictionaries are indexed directly, so they must already contain the active type. The bool
 * dictionary is created on demand through DefValueForEnumKey with false as the default value.
 * These fields are shown only when isAndroid is true, which is always.
 */
using System.Collections.Generic;
using FullInspector;
using UnityEngine;

public partial class AppSettings
{
    public partial class AppInformation
    {
        #region Google

        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<CyreDorType, string> _googleProjectNumber;

        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<CyreDorType, string> _googlePublicKey;

        [InspectorHidePrimary]
        [SerializeField]
        private Dictionary<CyreDorType, bool> _splitBinary;

        [InspectorOrder(7.1)]
        [InspectorShowIf("isAndroid")]
        [InspectorTooltip("Project number from the Google cloud service")]
        [InspectorDivider]
        [ShowInInspector]
        [InspectorMargin(12)]
        [InspectorDisabled]
        public string googleProjectNumber
        {
            // Direct indexing: a null dictionary or a missing active-type key throws; the same
            // holds for googlePublicKey.
            get { return _googleProjectNumber[_activeAppType]; }
            private set { _googleProjectNumber[_activeAppType] = value; }
        }

        [InspectorDisabled]
        [InspectorShowIf("isAndroid")]
        [InspectorTooltip("public key from the Android developer portal")]
        [InspectorOrder(7.2)]
        [ShowInInspector]
        public string googlePublicKey
        {
            get { return _googlePublicKey[_activeAppType]; }
            private set { _googlePublicKey[_activeAppType] = value; }
        }

        [InspectorOrder(7.5)]
        [InspectorShowIf("isAndroid")]
        [InspectorMargin(10)]
        [ShowInInspector]
        [InspectorHeader("APK Expansion")]
        public bool splitBinary
        {
            get
            {
                // On-demand creation means reading this property never fails on a null dictionary,
                // unlike the two string properties above.
                if (_splitBinary == null)
                {
                    _splitBinary = new Dictionary<CyreDorType, bool>()
                        .DefValueForEnumKey<CyreDorType, bool>(false, false);
                }
                return _splitBinary.SafeGet(_activeAppType, false);
            }
            private set
            {
                if (_splitBinary == null)
                {
                    _splitBinary = new Dictionary<CyreDorType, bool>()
                        .DefValueForEnumKey<CyreDorType, bool>(false, false);
                }
                // Writes only the active type's flag; the other types keep their own values.
                _splitBinary.SafeSet(_activeAppType, value);
            }
        }

        #endregion
    }
}
