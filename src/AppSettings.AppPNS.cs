/*
 * Groups push notification settings: an app id shown read-only, a wait time for push
 * initialization, and an enabled state that is derived rather than stored.
 */
using System;
using FullInspector;
using UnityEngine.Serialization;

public partial class AppSettings
{
    #region Push Notification Service

    [Serializable]
    public class PNSSettings
    {
        [InspectorDisabled]
        [InspectorMargin(1)]
        public string oneSignalAppId;

        [InspectorRange(0.0f, 10.0f)]
        [InspectorHeader("Время ожидания Push инициализации (в сек.)")]
        [InspectorMargin(2)]
        public float timeWaitPushInit = 0;

        [InspectorHidePrimary]
        public bool enabled
        {
            get
            {
                // Evaluated on every read: false on TV devices or when apiLevel is below 16 (15
                // gives false, 16 gives true).
                return (!SysUtilsProxy.isTV && !(SysUtilsProxy.apiLevel < 16));
            }
        }
    }
    #endregion
}
