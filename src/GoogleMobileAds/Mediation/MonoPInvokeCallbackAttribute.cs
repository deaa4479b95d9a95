/*
 * Defines an attribute that takes a type and stores nothing, and a factory that returns the
 * Android UnityAdsClient instance as IUnityAdsClient.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}

namespace GoogleMobileAds.Mediation
{
    public class UnityAdsClientFactory
    {
        public static GoogleMobileAds.Common.Mediation.UnityAds.IUnityAdsClient UnityAdsInstance()
        {
            return GoogleMobileAds.Android.Mediation.UnityAds.UnityAdsClient.Instance;
        }
    }
}
