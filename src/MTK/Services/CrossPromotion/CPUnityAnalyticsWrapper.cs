/*
 * Reports app link actions of cross promotion to Unity Analytics as custom events.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace MTK.Services.CrossPromotion
{
    public static class CPUnityAnalyticsWrapper
    {
        /// <summary>
        /// The event is named eventType.action, e.g. "general.show".
        /// </summary>
        public static void SendAppLinkEvent(string eventType, string action, string appKey, string label)
        {
            // AppsIdentifiersContoller.OpenApp passes the action "open" or "store" here and the
            // referral source as label.
            Analytics.CustomEvent(eventType + "." + action, new Dictionary<string, object>
            {
                { "appKey", appKey },
                { "label", label },
            });
        }
    }
}
