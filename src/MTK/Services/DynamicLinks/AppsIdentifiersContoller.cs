using System.Collections.Generic;
using UnityEngine;
using MTK.Services.CrossPromotion;

namespace MTK.Services.DynamicLinks
{
    /// <summary>
    /// Install state of the promoted apps of the settings' app domains; a change found on a check
    /// is broadcast as mg_adChangeStateAppLink (app key, installed).
    /// </summary>
    public class AppsIdentifiersContoller : GlobalSingletonBehaviour<AppsIdentifiersContoller>
    {
        private readonly Dictionary<string, bool> _installed = new Dictionary<string, bool>();

        /// <summary>
        /// A paid app links to the paid edition where the domain says paidToPaid, else to the
        /// freemium one.
        /// </summary>
        string AppId(string appKey)
        {
            var domain = AppSettings.instance.appDomain[appKey];
            bool paid = domain.paidToPaid && AppSettings.instance.appInfo.activeAppType == CyreDorType.paid;
            return domain.appLinks[paid ? CyreDorType.paid : CyreDorType.freemium].appId;
        }

        public bool IsInstalled(string appKey, bool refresh)
        {
            bool cachedInstalled;
            bool isKnown = _installed.TryGetValue(appKey, out cachedInstalled);
            if (isKnown && !refresh)
                return cachedInstalled;

            bool installed = SysUtilsProxy.AppIsInstalled(AppId(appKey));
            _installed[appKey] = installed;
            if (isKnown && cachedInstalled != installed)
                Messenger.Broadcast<string, bool>("mg_adChangeStateAppLink", appKey, installed);
            return installed;
        }

        /// <summary>
        /// Opens the installed app by its URL scheme (its app id), else its store page.
        /// </summary>
        public void OpenApp(string appKey, string eventType, CyreDorReferalsSource source)
        {
            string appId = AppId(appKey);
            bool installed = IsInstalled(appKey, true);
            CPUnityAnalyticsWrapper.SendAppLinkEvent(eventType, installed ? "open" : "store", appKey, source.ToString());
            Application.OpenURL(installed ? appId + "://" : MgCommonUtils.GetAppStoreUriWithoutRef(appId));
        }

        /// <summary>
        /// Back from the background (the store, say), the known apps are checked again.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            if (pause || !AppSettings.instance.refreshAppLinksWhenOnPause)
                return;

            foreach (var appKey in new List<string>(_installed.Keys))
                IsInstalled(appKey, true);
        }
    }
}
