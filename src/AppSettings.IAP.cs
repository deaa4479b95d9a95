/*
 * Holds in-app purchase settings. The enabled switch also controls whether the view mode and the
 * per-language prefab paths appear in the inspector. An event-broadcast flag is included as well.
 */
using System;
using System.Collections.Generic;
using FullInspector;

public partial class AppSettings
{
    #region In-Application purchase(IAP)

    [Serializable]
    public partial class IAPSettings
    {
        [InspectorOrder(1)]
        public bool enabled;

        [InspectorShowIf("enabled")]
        [InspectorOrder(2)]
        [InspectorName("UIView Mode")]
        public CyreDorUIViewMode uiViewMode
            = CyreDorUIViewMode.InAppView;

        [InspectorHidePrimary]
        [InspectorOrder(3)]
        [UnityEngine.SerializeField]
        private Dictionary<CyreDorUILang, string> _uriPrefabs;

        /// <summary>
        /// Hands out the serialized dictionary itself with no on-demand creation, so it is null
        /// until it has been deserialized or assigned.
        /// </summary>
        [InspectorOrder(3.1)]
        [InspectorShowIf("enabled")]
        [ShowInInspector]
        public Dictionary<CyreDorUILang, string> uriPrefabs
        {
            get { return _uriPrefabs; }
            private set { _uriPrefabs = value; }
        }

        [InspectorName("Broadcast PlayMaker Events")]
        [InspectorOrder(2.1)]
        public bool broadcastPMEvents = true;

        [InspectorOrder(3.05)]
        [InspectorHidePrimary]
        [UnityEngine.SerializeField]
        private Dictionary<CyreDorUILang, string> _uriGfVPrefabs;
    }
    #endregion
}
