namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for initializing the Mobile Ads SDK.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Mobile Ads SDK.
        /// </summary>
        /// <param name="appId">The Google AdMob app id.</param>
        void Initialize(string appId);

        /// <summary>
        /// Sets the global app volume. This is used to keep the app's volume in sync with
        /// the device volume.
        /// </summary>
        /// <param name="volume">The volume that will be applied to the app. The value is
        /// normalized between 0.0f and 1.0f.</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets whether the application volume is muted.
        /// </summary>
        /// <param name="muted">If set to <c>true</c> muted.</param>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Set whether or not the app will automatically pause native video ads when it goes to
        /// the background. You should call this method immediately after the app starts.
        /// </summary>
        /// <param name="pause">If set to <c>true</c> then videos will pause when
        /// going to the background.</param>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
