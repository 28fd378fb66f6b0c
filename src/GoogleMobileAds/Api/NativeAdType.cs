namespace GoogleMobileAds.Api
{
    // Enumerates the types of native ads.
    public enum NativeAdType
    {
        // The native ad is a custom type, which is a generic container for a set
        // of multiple assets such as Image and Text.
        CustomTemplate = 0
    }
}
