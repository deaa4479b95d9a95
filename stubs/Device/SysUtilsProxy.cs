// Stand-in for the device's system utilities: not a TV, a fixed API level, the screen's size and the installed apps.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SysUtilsProxy
{
    /// <summary>
    /// Ids of the apps on the device; filled only by a host or a test.
    /// </summary>
    public static List<string> installedApps = new List<string>();

    static SysUtilsProxy()
    {
        Host.resetting += () => installedApps.Clear();
    }

    public static bool isTV
    {
        get { return false; }
    }

    public static int apiLevel
    {
        get { return 28; }
    }

    /// <summary>
    /// Diagonal in inches.
    /// </summary>
    public static float screenSize
    {
        get { return (float)Math.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height) / Screen.dpi; }
    }

    public static bool AppIsInstalled(string appUrl)
    {
        return installedApps.Contains(appUrl);
    }
}
