using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum to specify an ad's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the default value zero.
        /// </summary>
        Unknown,
        Male,
        Female
    }

    /// <summary>
    /// Describes native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Custom native template ad.
        /// </summary>
        CustomTemplate
    }
}
