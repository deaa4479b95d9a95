/*
 * Contract for passing a GDPR consent flag to the Unity Ads client.
 */
namespace GoogleMobileAds.Common.Mediation.UnityAds
{
    public interface IUnityAdsClient
    {
        void SetGDPRConsentMetaData(bool consent);
    }
}
