/*
 * Carries the current dynamic-link identifier state, which is non-serialized and therefore never
 * saved with the settings asset.
 */
using FullInspector;
using MTK.Services.DynamicLinks;
using System;
using UnityEngine;

public partial class AppSettings
{
    [Serializable]
    public class DynamicLinksSettings
    {
        // состояние текущего AppLink
        [NonSerialized]
        public AppsIdentifiersState appsIndetifersState;
    }
}
