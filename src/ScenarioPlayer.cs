using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the scene's scenario; disabled, the scenario waits. Scenario variables are strings shared by
/// every scenario.
/// </summary>
public class ScenarioPlayer : MonoBehaviour
{
    public static Dictionary<string, string> global_vars = new Dictionary<string, string>();

    /// <summary>
    /// "1" or "true" is true; a missing variable gives the default, stored when store_default is set.
    /// </summary>
    public static bool GetBoolVar(string name, bool default_value, bool store_default)
    {
        string value;
        if (!global_vars.TryGetValue(name, out value))
        {
            if (store_default)
                global_vars[name] = default_value ? "1" : "0";
            return default_value;
        }
        return value == "1" || value.ToLowerInvariant() == "true";
    }
}
