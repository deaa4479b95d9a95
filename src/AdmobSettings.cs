/*
 * Loads ad IDs and view limits from a JSON text resource and copies them into static fields that
 * the ad classes read. The serialized private fields exist only to receive JsonUtility's parse.
 * CreateInstance then publishes them, so it must run before any ad object reads an ID.
 */
using UnityEngine;

[System.Serializable]
public class AdmobSettings
{
    [SerializeField]
    string _androidAppId;

    [SerializeField]
    string _iphoneAppId;

    [SerializeField]
    string _androidBannerID;

    [SerializeField]
    string _iphoneBannerID;

    [SerializeField]
    string _androidInterstitalID;

    [SerializeField]
    string _iphoneInterstitalID;

    [SerializeField]
    string _androidRewardedVideoID;

    [SerializeField]
    string _iphoneRewardedVideoID;

    [SerializeField]
    int _limNumberOfViewHour = 6;

    [SerializeField]
    int _limNumberOfViewDay = 100;

    public static string androidAppId;
    public static string iphoneAppId;
    public static string androidBannerID;
    public static string iphoneBannerID;
    public static string androidInterstitalID;
    public static string iphoneInterstitalID;
    public static string androidRewardedVideoID;
    public static string iphoneRewardedVideoID;

    /// <summary>
    /// These hold 6 and 100 until CreateInstance replaces them with the parsed values.
    /// </summary>
    public static int limNumberOfViewHour = 6;
    public static int limNumberOfViewDay = 100;

    public static AdmobSettings CreateInstance()
    {
        // Resources.Load returns null when the asset is missing, and the next line then throws.
        TextAsset textAsset = Resources.Load<TextAsset>("mtk/admob/AdMobSettings");
        AdmobSettings ads = JsonUtility.FromJson<AdmobSettings>(textAsset.text);

        androidAppId = ads._androidAppId;
        iphoneAppId = ads._iphoneAppId;
        androidBannerID = ads._androidBannerID;
        iphoneBannerID = ads._iphoneBannerID;
        androidInterstitalID = ads._androidInterstitalID;
        iphoneInterstitalID = ads._iphoneInterstitalID;
        androidRewardedVideoID = ads._androidRewardedVideoID;
        iphoneRewardedVideoID = ads._iphoneRewardedVideoID;

        limNumberOfViewHour = ads._limNumberOfViewHour;
        limNumberOfViewDay = ads._limNumberOfViewDay;

        // The SDK is initialized with the Android app ID only after all the statics are set.
        GoogleMobileAds.Api.MobileAds.Initialize(androidAppId);
        return ads;
    }
}
