// Stand-in for the AppMetrica SDK: activation answers on a later frame, each reported event is one log line.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public struct YandexAppMetricaConfig
{
    /// <summary>
    /// The key is discarded in this stub, and no setting of the config affects anything, whereas
    /// the real SDK activates with them.
    /// </summary>
    public YandexAppMetricaConfig(string apiKey)
    {
    }

    public bool? LocationTracking { get; set; }
    public bool? CrashReporting { get; set; }
}

public interface IYandexAppMetrica
{
    event ConfigUpdateHandler OnActivation;

    void ActivateWithConfiguration(YandexAppMetricaConfig config);

    void ReportEvent(string message, IDictionary<string, object> parameters);
}

public class AppMetrica : IYandexAppMetrica
{
    static AppMetrica instance;

    public event ConfigUpdateHandler OnActivation;

    static AppMetrica()
    {
        Host.resetting += () => instance = null;
    }

    public static IYandexAppMetrica Instance
    {
        get { return instance ?? (instance = new AppMetrica()); }
    }

    public void ActivateWithConfiguration(YandexAppMetricaConfig config)
    {
        Host.Later(() => OnActivation?.Invoke(config));
    }

    public void ReportEvent(string message, IDictionary<string, object> parameters)
    {
        Debug.Log("AppMetrica: " + message + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
    }
}
