// Stand-in for the Unity engine (UnityEngine): Application, Screen, SystemInfo and Debug, writing to stdout and Host.Log.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxEditor = 16,
        WSAPlayerX64 = 19,
        tvOS = 31
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
        }

        public static void OpenURL(string url) { Host.Print("Application.OpenURL " + url); }

        public static void Quit()
        {
            Host.Print("Application.Quit");
            Host.quitRequested = true;
        }

        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 at 160 dpi here, where Unity reports the current screen;
        /// SysUtilsProxy.screenSize then gives about 9.2 inches.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 160f; } }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Host device"; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }

        public static void LogWarning(object message) { Host.Print("Warning: " + message); }

        public static void LogError(object message) { Host.Print("Error: " + message); }
    }
}
