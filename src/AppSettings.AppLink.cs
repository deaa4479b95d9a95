/*
 * Declares the serialized cross-promotion link settings. Each AppDomainSettings maps CyreDorType
 * values to an AppLinkSettings holding one app id and carries a paidToPaid flag, and AppSettings
 * keeps one of these per domain string.
 */
using System;
using System.Collections.Generic;
using FullInspector;
using UnityEngine;
using Debug = UnityEngine.Debug;


public partial class AppSettings
{
    #region Android APP_LINK

    [Serializable]
    public class AppLinkSettings
    {
        public string appId;
    }

    [Serializable]
    public class AppDomainSettings
    {
        [InspectorHeader("Список AppLinks для AppDomain")]
        [InspectorMargin(20)]
        [InspectorOrder(0.1f)]
        [ShowInInspector]
        public Dictionary<CyreDorType, AppLinkSettings> appLinks
        {
            // Created on first read with an entry for every CyreDorType holding null.
            get
            {
                if (_appLinks == null)
                {
                    _appLinks = new Dictionary<CyreDorType, AppLinkSettings>()
                        .DefValueForEnumKey<CyreDorType, AppLinkSettings>(null, true);
                }

                return _appLinks;
            }
            // Assigning null here is not kept: the next read of appLinks rebuilds the dictionary.
            private set { _appLinks = value; }
        }

        [InspectorHeader("Из платной переходить на платную")]
        [InspectorMargin(10)]
        [InspectorOrder(0.3f)]
        public bool paidToPaid;

        /// <summary>
        /// The serialized store, hidden as a primary field and shown in the inspector only through
        /// appLinks.
        /// </summary>
        [UnityEngine.SerializeField]
        [InspectorHidePrimary]
        private Dictionary<CyreDorType, AppLinkSettings> _appLinks;
    }
    #endregion
}
