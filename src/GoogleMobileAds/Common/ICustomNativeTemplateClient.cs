namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Access to one loaded custom template ad; its assets are looked up by asset name.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        // Returns the ad template id.
        string GetTemplateId();

        // Returns the image for a given key as a byte array.
        byte[] GetImageByteArray(string key);

        // Returns the list of available asset names.
        List<string> GetAvailableAssetNames();

        string GetText(string key);

        // Invoke the click action for the native ad.
        void PerformClick(string assetName);

        /// <summary>
        /// Records that the ad was shown.
        /// </summary>
        void RecordImpression();
    }
}
