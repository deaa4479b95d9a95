using System;
using UnityEngine;

public static class MgCommonUtils
{
    /// <summary>
    /// Parses "1.2" or "1.2.3.4"; missing build and revision become 0.
    /// </summary>
    public static Version GetAppVersion(string version)
    {
        var v = new Version(version);
        return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
    }

    /// <summary>
    /// Store build number: 1.2.3.4 gives 1020304.
    /// </summary>
    public static int GetAppBundleCode(Version version)
    {
        return version.Major * 1000000 + version.Minor * 10000 + version.Build * 100 + version.Revision;
    }

    /// <summary>
    /// Downloadable content follows major.minor only: 1.2.3.4 gives 102.
    /// </summary>
    public static int GetAssetBundleCode(Version version)
    {
        return version.Major * 100 + version.Minor;
    }

    /// <summary>
    /// Store page of the app in the store of the active platform settings, without a referrer.
    /// </summary>
    public static string GetAppStoreUriWithoutRef(string appId)
    {
        switch (CyreDorStore.std.AutoDetect())
        {
            case CyreDorStore.google:
                return "market://details?id=" + appId;
            case CyreDorStore.amazon:
                return "amzn://apps/android?p=" + appId;
            case CyreDorStore.apple:
            case CyreDorStore.appletv:
                return "itms-apps://itunes.apple.com/app/" + appId;
            default:
                return "https://play.google.com/store/apps/details?id=" + appId;
        }
    }

    public static void OpenUriWithAudit(MonoBehaviour sender, string uri)
    {
        Debug.Log(MgUnityExtension.AddTime("OpenUri from '" + sender.name + "': ") + uri);
        Application.OpenURL(uri);
    }
}
