// Stand-in for the Firebase SDK (app and analytics): dependencies resolve on a later frame, on the main thread; each event is one log line.
using System;
using System.Globalization;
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
        public static DependencyTask CheckAndFixDependenciesAsync()
        {
            return new DependencyTask();
        }
    }

    public class DependencyTask
    {
        public DependencyStatus Result { get; private set; }

        public void ContinueWith(Action<DependencyTask> continuation)
        {
            Host.Later(() =>
            {
                // Always Available here, whereas Firebase's check can report an unavailable status
                // when required services are missing.
                Result = DependencyStatus.Available;
                continuation(this);
            });
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>
        /// Empty here, like the three setters below; Firebase applies each of them to its analytics
        /// collection.
        /// </summary>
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
