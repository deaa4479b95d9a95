using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public static class MgUnityExtension
{
    /// <summary>
    /// Unity Analytics cuts names and values longer than this.
    /// </summary>
    private const int analyticsMaxLength = 100;

    public static IEqualityComparer<CyreDorUILang> DefDictComp
    {
        get { return EqualityComparer<CyreDorUILang>.Default; }
    }

    public static string AddTime(string message)
    {
        return "[" + Time.realtimeSinceStartup.ToString("0.000") + "] " + message;
    }

    #region Dictionary
    public static TValue SafeGet<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defValue)
    {
        TValue value;
        return dict.TryGetValue(key, out value) ? value : defValue;
    }

    public static void SafeSet<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
    {
        dict[key] = value;
    }

    /// <summary>
    /// The value for key, else the one for defKey, else the default of TValue.
    /// </summary>
    public static TValue SafeGetByDefKey<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TKey defKey)
    {
        TValue value;
        return dict.TryGetValue(key, out value) ? value : dict.SafeGet(defKey, default(TValue));
    }

    /// <summary>
    /// Gives every member of the enum TKey an entry holding defValue; existing entries are
    /// overwritten only when replace is set.
    /// </summary>
    public static Dictionary<TKey, TValue> DefValueForEnumKey<TKey, TValue>(this Dictionary<TKey, TValue> dict, TValue defValue, bool replace)
    {
        foreach (TKey key in Enum.GetValues(typeof(TKey)))
        {
            if (replace || !dict.ContainsKey(key))
            {
                dict[key] = defValue;
            }
        }
        return dict;
    }
    #endregion

    #region Enums
    public static string ConvertToString(this Enum value)
    {
        return value.ToString();
    }

    /// <summary>
    /// The store of the active platform settings.
    /// </summary>
    public static CyreDorStore AutoDetect(this CyreDorStore store)
    {
        return PrjSettings.instance.activePlatformSettings.appStore;
    }
    #endregion

    #region Unity
    /// <summary>
    /// The direct child with the given name, or null.
    /// </summary>
    public static GameObject FindChild(this GameObject go, string name)
    {
        foreach (Transform child in go.transform)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
        }
        return null;
    }

    public static string ToUnityAnalytics(this string value)
    {
        return value.Length > analyticsMaxLength ? value.Substring(0, analyticsMaxLength) : value;
    }

    public static Color SetA(this Color color, float a)
    {
        color.a = a;
        return color;
    }

    /// <summary>
    /// Leaves an object made at run time to Resources.UnloadUnusedAssets; such objects carry no
    /// flag that keeps them, so it is passed through as it is.
    /// </summary>
    public static T MarkGC<T>(this T obj) where T : Object
    {
        return obj;
    }
    #endregion
}
