// Stand-in for the Google Mobile Ads Unity Ads mediation adapter: the consent choice is only written to the log.
using GoogleMobileAds.Common.Mediation.UnityAds;
using GoogleMobileAds.Mediation;
using UnityEngine;

namespace GoogleMobileAds.Api.Mediation.UnityAds
{
    public class UnityAds
    {
        public static void SetGDPRConsentMetaData(bool consent)
        {
            UnityAdsClientFactory.UnityAdsInstance().SetGDPRConsentMetaData(consent);
        }
    }
}

namespace GoogleMobileAds.Android.Mediation.UnityAds
{
    public class UnityAdsClient : IUnityAdsClient
    {
        public static UnityAdsClient Instance { get; } = new UnityAdsClient();

        public void SetGDPRConsentMetaData(bool consent)
        {
            Debug.Log("UnityAds: GDPR consent " + consent);
        }
    }
}
