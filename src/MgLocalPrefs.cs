using UnityEngine;

/// <summary>
/// Local prefs over PlayerPrefs; the getters leave the value as it was when the key is missing.
/// </summary>
public class MgLocalPrefs
{
    private static MgLocalPrefs _instance;

    public static MgLocalPrefs instance
    {
        get
        {
            if (_instance == null)
                _instance = new MgLocalPrefs();
            return _instance;
        }
    }

    public bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public bool GetInt(string key, ref int value)
    {
        if (!PlayerPrefs.HasKey(key))
            return false;

        value = PlayerPrefs.GetInt(key);
        return true;
    }

    public bool GetValue(string key, ref string value)
    {
        if (!PlayerPrefs.HasKey(key))
            return false;

        value = PlayerPrefs.GetString(key);
        return true;
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// PlayerPrefs are written as a whole, so force changes nothing here.
    /// </summary>
    public void Save(bool force = false)
    {
        PlayerPrefs.Save();
    }
}
