/// <summary>
/// The remote rate and ads settings, named as their JSON keys.
/// </summary>
public class RZ_RateData
{
    public int PersNum;
    public float SecondsBeforeAds;
    public int isCatShow;
    public int isBtnAdsShow;
    public int firstRate;
    public bool RateThisApp;
    public bool ZeroRateAppMenu;
    public int ChanceToView;
    public int[] cross;
}
