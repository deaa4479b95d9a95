/*
 * Builds underscore-joined analytics key strings from a fixed set of seven slots. The constructor
 * fills the module, store, topic and action slots. The chainable setters then fill or overwrite
 * the store, language, country and mode slots. Create or ToString finally joins every non-empty
 * slot with "_".
 */
using System;
using System.Linq;

public class AnalyticsKey
{
    private enum KeyParameters
    {
        Mode,
        Module,
        Store,
        Topic,
        Action,
        Lang,
        Country
    }
    private const string _defaultStoreValue = "all";
    /// <summary>
    /// -1 means the slot count has not been computed yet. The property below counts the enum names
    /// on first use and caches the result, which is 7 here.
    /// </summary>
    private static int __numberOfParameters = -1;
    private static int _numberOfParameters
    {
        get
        {
            if (__numberOfParameters == -1)
                __numberOfParameters = Enum.GetNames(typeof(KeyParameters)).Length;
            return __numberOfParameters;
        }
    }
    /// <summary>
    /// Indexed by the KeyParameters ordinal, so the joined string follows the enum order, with Mode
    /// first and Country last. Slots that are never set stay null and are dropped when joined.
    /// </summary>
    private string[] _parameters;
    private const string _emptyParameterValue = "unknown";
    /// <summary>
    /// Returns the array itself, so a caller writing into it changes this key.
    /// </summary>
    public string[] parameters
    {
        get
        {
            return _parameters;
        }
    }
    public AnalyticsKey(string module, string topic, string action)
    {
        _parameters = new string[_numberOfParameters];
        // A null or empty argument becomes "unknown", so these slots always appear in the key.
        _parameters[(int)KeyParameters.Module] = !string.IsNullOrEmpty(module) ? module : _emptyParameterValue;
        _parameters[(int)KeyParameters.Store] = _defaultStoreValue;
        _parameters[(int)KeyParameters.Topic] = !string.IsNullOrEmpty(topic) ? topic : _emptyParameterValue;
        _parameters[(int)KeyParameters.Action] = !string.IsNullOrEmpty(action) ? action : _emptyParameterValue;
    }
    public static string GetStoreShortName(CyreDorStore store)
    {
        switch (store)
        {
            case CyreDorStore.apple:
                return "app";
            case CyreDorStore.amazon:
                return "ama";
            case CyreDorStore.google:
                return "goo";
            // Any store without a short name here keeps the key's store slot at "all".
            default:
                return _defaultStoreValue;
        }
    }
    /// <summary>
    /// Example: new AnalyticsKey("app", "menu", "open").SetStore(CyreDorStore.google) gives
    /// "app_goo_menu_open". After MarkAsExperimental the same key gives "exp_app_goo_menu_open".
    /// </summary>
    public static string Create(AnalyticsKey key)
    {
        return string.Join("_", key.parameters.Where(s => !string.IsNullOrEmpty(s)).ToArray());
    }
    public AnalyticsKey SetStore(CyreDorStore store)
    {
        _parameters[(int)KeyParameters.Store] = GetStoreShortName(store);
        return this;
    }
    public AnalyticsKey SetStore()
    {
        SetStore(CyreDorStore.std.AutoDetect());
        return this;
    }
    public AnalyticsKey SetLanguage(CyreDorUILang lang)
    {
        _parameters[(int)KeyParameters.Lang] = lang.ConvertToString();
        return this;
    }
    public AnalyticsKey SetLanguage()
    {
        SetLanguage(AppState.instance.currentLang);
        return this;
    }
    public AnalyticsKey SetCountry(CyreDorCountryCode countryCode)
    {
        _parameters[(int)KeyParameters.Country] = countryCode.ConvertToString();
        return this;
    }
    public AnalyticsKey MarkAsExperimental()
    {
        _parameters[(int)KeyParameters.Mode] = "exp";
        return this;
    }
    public override string ToString()
    {
        return string.Join("_", parameters.Where(s => !string.IsNullOrEmpty(s)).ToArray());
    }

}
