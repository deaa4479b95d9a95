// Stand-in for the Firebase SDK (app and analytics): dependencies resolve on a later frame, each event is one log line.
using System;
using System.Globalization;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther
    }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            TaskCompletionSource<DependencyStatus> source = new TaskCompletionSource<DependencyStatus>();
            Host.Later(() => source.SetResult(DependencyStatus.Available));
            return source.Task;
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
        }

        public static void SetMinimumSessionDuration(TimeSpan timeSpan)
        {
        }

        public static void SetSessionTimeoutDuration(TimeSpan timeSpan)
        {
        }

        public static void SetUserId(string userId)
        {
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("Firebase: " + name + " " + string.Join(", ", (object[])parameters));
        }
    }

    public class Parameter
    {
        readonly string text;

        public Parameter(string parameterName, string parameterValue)
        {
            text = parameterName + "=" + parameterValue;
        }

        public Parameter(string parameterName, long parameterValue)
            : this(parameterName, parameterValue.ToString(CultureInfo.InvariantCulture))
        {
        }

        public Parameter(string parameterName, double parameterValue)
            : this(parameterName, parameterValue.ToString(CultureInfo.InvariantCulture))
        {
        }

        public override string ToString()
        {
            return text;
        }
    }
}
