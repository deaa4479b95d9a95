namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Custom native template client interface.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the name of the template ID.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the image byte array for specified key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the list of available string asset names.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the text for specified key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs the click action for specified asset name.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression.
        /// </summary>
        void RecordImpression();
    }
}
