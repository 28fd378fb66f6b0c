namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Interface for signalling when a native AdLoader request has completed.
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when LoadAd fails; the next event reports a loaded custom template ad.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // The LoadAd method.
        void LoadAd(AdRequest request);
    }
}
