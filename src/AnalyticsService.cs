/*
 * Sends analytics events to three backends: Unity Analytics, Firebase and AppMetrica. Each public
 * Track method builds its own parameters for each backend and passes them on. Unity Analytics is
 * called directly. Firebase and AppMetrica events go through a send helper that queues them in a
 * list until that backend reports it is ready. DoAwake starts both initializations. Each finish
 * callback sets its ready flag and then replays and clears its queue in the order the events were
 * logged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

using Firebase;
using Firebase.Analytics;

// ReSharper disable once CheckNamespace
public class AnalyticsService : GlobalSingletonBehaviour<AnalyticsService> 
{
    private string _defaultCategory = "Default";
    private string _defaultSubCategory = "Default";

    #region FirebaseAnalytics
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    /// <summary>
    /// Set only after Firebase dependencies resolve as Available. Until then FirebaseSendEvent
    /// queues instead of logging.
    /// </summary>
    public bool firebaseInitialized
    {
        get;
        private set;
    }

    /// <summary>
    /// Holds events logged before Firebase was ready, as name and parameter pairs, in call order.
    /// </summary>
    private List<KeyValuePair<string, Parameter[]>> firebaseEventList = new List<KeyValuePair<string, Parameter[]>>();

    private void RunFireBaseInitializationAsync()
    {
        // Initialization finishes in the continuation, so Track calls made in the meantime are
        // queued.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            FinishFireBaseInitialization(task.Result);
        });
    }

    private void FinishFireBaseInitialization(DependencyStatus dependencyStatus)
    {
        // Any status other than Available only logs an error. The flag stays false and queued
        // Firebase events are not sent.
        if (dependencyStatus == DependencyStatus.Available)
        {
            Debug.Log("Enabling data collection.");
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

            Debug.Log("Set user properties.");
            // The minimum session length is 10 seconds and the session timeout is 30 minutes.
            FirebaseAnalytics.SetMinimumSessionDuration(new TimeSpan(0, 0, 10));
            FirebaseAnalytics.SetSessionTimeoutDuration(new TimeSpan(0, 30, 0));

            // The flag is raised before the queue is replayed. Events logged from here on go
            // straight to FirebaseAnalytics.
            firebaseInitialized = true;

            if (firebaseEventList.Count > 0)
            {
                foreach (KeyValuePair<string, Parameter[]> eventData in firebaseEventList)
                {
                    FirebaseAnalytics.LogEvent(eventData.Key, eventData.Value);
                }

                firebaseEventList.Clear();
            }
        }
        else
        {
            Debug.LogError(
                "Could not resolve all Firebase dependencies: " + dependencyStatus);
        }
    }

    /// <summary>
    /// Passes int, long, float and double on as numeric parameters. Any other type is sent as its
    /// ToString text, so a bool true becomes "True". value must be non-null because GetType is
    /// called on it.
    /// </summary>
    private Parameter CreateParameter(string key, object value)
    {
        Type type = value.GetType();
        if (type == typeof(int))
        {
            return new Parameter(key, (int)value);
        }
        else if (type == typeof(long))
        {
            return new Parameter(key, (long)value);
        }
        else if (type == typeof(float))
        {
            return new Parameter(key, (float)value);
        }
        else if (type == typeof(double))
        {
            return new Parameter(key, (double)value);
        }

        return new Parameter(key, value.ToString());
    }

    private void FirebaseSendEvent(string eventName, Parameter[] parameters)
    {
        if (firebaseInitialized)
        {
            FirebaseAnalytics.LogEvent(eventName, parameters);
        }
        else
        {
            firebaseEventList.Add(new KeyValuePair<string, Parameter[]>(eventName, parameters));
        }
    }
    #endregion
    #region AppMetrica
    public bool appmetrikaInitialized
    {
        get;
        private set;
    }

    /// <summary>
    /// Holds events logged before AppMetrica activation, as name and dictionary pairs, in call
    /// order.
    /// </summary>
    private List<KeyValuePair<string, Dictionary<string, object>>> appmetricaEventList = new List<KeyValuePair<string, Dictionary<string, object>>>();

    private void RunAppMetrikaInitialization()
    {
        // With no configured key AppMetrica is never activated, so appmetrikaInitialized stays
        // false.
        if (string.IsNullOrEmpty(AppSettings.instance.appMetrikaSettings.key))
            return;

        YandexAppMetricaConfig config = new YandexAppMetricaConfig(AppSettings.instance.appMetrikaSettings.key)
        {
            LocationTracking = false,
            CrashReporting = true
        };
        // The handler is attached before activation so it is in place for the OnActivation event.
        AppMetrica.Instance.OnActivation += FinishAppMetrikaInitialization;
        AppMetrica.Instance.ActivateWithConfiguration(config);
    }

    private void FinishAppMetrikaInitialization(YandexAppMetricaConfig config)
    {
        appmetrikaInitialized = true;

        Debug.Log("AnalyticsService: AppMetrika is runed.");


        if (appmetricaEventList.Count > 0)
        {
            foreach (KeyValuePair<string, Dictionary<string, object>> eventData in appmetricaEventList)
                AppMetrica.Instance.ReportEvent(eventData.Key, eventData.Value);

            appmetricaEventList.Clear();
        }
    }

    private void AppmetricaSendEvent(string eventName, Dictionary<string, object> parameters)
    {
        if (appmetrikaInitialized)
        {
            AppMetrica.Instance.ReportEvent(eventName, parameters);
        }
        else
        {
            appmetricaEventList.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, parameters));
        }
    }
    #endregion

    /// <summary>
    /// Sets the user id for Unity Analytics and Firebase only. The Firebase call is made directly
    /// rather than through the queue.
    /// </summary>
    public void SetUserIdentity(string userId)
    {
        Analytics.SetUserId(userId);
        FirebaseAnalytics.SetUserId(userId);
    }

    public void TrackScreen(string screenName)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Unity Analytics and AppMetrica receive the screen name under "value". Firebase receives
        // it under "screenName".
        parameters.Add("value", screenName);

        Analytics.CustomEvent("Location", parameters);

        FirebaseSendEvent("Location", new Parameter[] {
            CreateParameter("screenName", screenName),
        });

        AppmetricaSendEvent("Location", parameters);
    }

    public void TrackDeeplink(string deeplink)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("value", deeplink);

        Analytics.CustomEvent("Deeplink", parameters);

        FirebaseSendEvent("Deeplink", new Parameter[] {
            CreateParameter("deeplink", deeplink),
        });

        AppmetricaSendEvent("Deeplink", parameters);
    }

    /// <summary>
    /// Transactions go only to Firebase and AppMetrica. Firebase gets price converted to double,
    /// while AppMetrica's dictionary holds the decimal as given.
    /// </summary>
    public void TrackTransaction(string productId, string transactionId, decimal price, string currencyCode)
    {
        FirebaseSendEvent("Transaction", new Parameter[] {
            new Parameter("productId", productId),
            new Parameter("transactionId", transactionId),
            new Parameter("price", (double)price),
            new Parameter("currencyCode", currencyCode),
        });

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("productId", productId);
        parameters.Add("transactionId", transactionId);
        parameters.Add("price", price);
        parameters.Add("currencyCode", currencyCode);

        AppmetricaSendEvent("Transaction", parameters);
    }

    public void TrackTransactionError(string productId, string error)
    {
        FirebaseSendEvent("TransactionError", new Parameter[] {
            new Parameter("productId", productId),
            new Parameter("error", error),
        });

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("productId", productId);
        parameters.Add("error", error);

        AppmetricaSendEvent("TransactionError", parameters);
    }

    /// <summary>
    /// The same three fields go to all backends: message, type name and stack trace.
    /// </summary>
    public void TrackException(Exception e)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("message", e.Message);
        parameters.Add("type", e.GetType().Name);
        parameters.Add("stackTrace", e.StackTrace);

        Analytics.CustomEvent("Error", parameters);

        FirebaseSendEvent("Error", new Parameter[] {
            new Parameter("message", e.Message),
            new Parameter("type", e.GetType().Name),
            new Parameter("stackTrace", e.StackTrace),
        });

        AppmetricaSendEvent("Error", parameters);
    }

    public void TrackEvent(string eventCategory, string eventSubCategory, string eventName, IDictionary<string, object> args)
    {
        Analytics.CustomEvent(eventName, args);

        // The array is sized from args.Count and filled in the dictionary's enumeration order, one
        // Parameter per entry.
        Parameter[] fbArgs = new Parameter[args.Count];
        int index = 0;
        foreach (KeyValuePair<string, object> arg in args)
        {
            fbArgs[index] = CreateParameter(arg.Key, arg.Value);
            index++;
        }
        FirebaseSendEvent(eventName, fbArgs);

        // AppMetrica gets a new dictionary holding the caller's entries. A queued event therefore
        // does not see later changes the caller makes to args.
        AppmetricaSendEvent(eventName, new Dictionary<string, object>(args));
    }

    public void TrackEvent(string eventCategory, string eventName, IDictionary<string, object> args)
    {
        TrackEvent(eventCategory, _defaultSubCategory, eventName, args);
    }

    public void TrackEvent(string eventName, IDictionary<string, object> args)
    {
        TrackEvent(_defaultCategory, _defaultSubCategory, eventName, args);
    }

    /// <summary>
    /// The value is wrapped as a single "value" parameter. Firebase receives it as text through
    /// CreateParameter.
    /// </summary>
    public void TrackEvent(string eventCategory, string eventSubCategory, string eventName, string value)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("value", value);

        Analytics.CustomEvent(eventName, parameters);

        FirebaseSendEvent(eventName, new Parameter[] {
            CreateParameter("value", value),
        });

        AppmetricaSendEvent(eventName, parameters);
    }

    public void TrackEvent(string eventCategory, string eventName, string value)
    {
        TrackEvent(eventCategory, _defaultSubCategory, eventName, value);
    }

    public void TrackEvent(string eventName, string value)
    {
        TrackEvent(_defaultCategory, _defaultSubCategory, eventName, value);
    }

    public void TrackEvent(string eventCategory, string eventSubCategory, string eventName, long value)
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // The long is boxed into the dictionary. CreateParameter passes it to Firebase as a
        // numeric long parameter.
        parameters.Add("value", value);

        Analytics.CustomEvent(eventName, parameters);

        FirebaseSendEvent(eventName, new Parameter[] {
            CreateParameter("value", value),
        });

        AppmetricaSendEvent(eventName, parameters);
    }

    public void TrackEvent(string eventCategory, string eventName, long value)
    {
        TrackEvent(eventCategory, _defaultSubCategory, eventName, value);
    }

    public void TrackEvent(string eventName, long value)
    {
        TrackEvent(_defaultCategory, _defaultSubCategory, eventName, value);
    }

	public void Run()
	{
	}


    /// <summary>
    /// Each backend starts only if its ready flag is still false.
    /// </summary>
    protected override void DoAwake()
    {
        if (!firebaseInitialized)
        {
            RunFireBaseInitializationAsync();
        }

        if(!appmetrikaInitialized)
        {
            RunAppMetrikaInitialization();
        }
    }
}
