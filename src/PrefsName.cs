/// <summary>
/// Pref keys for the interstitial ad call counter and its target.
/// </summary>
public static class PrefsName
{
    public const string ADS_INTERPAGE_COUNT = "AdsInterpageCount";
    public const string ADS_INTERPAGE_CURRENT_COUNT = "AdsInterpageCurrentCount";
}
