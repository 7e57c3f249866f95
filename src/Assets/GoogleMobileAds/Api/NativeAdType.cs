namespace GoogleMobileAds.Api
{
    // Native ad formats known to the Google Mobile Ads SDK.
    public enum NativeAdType
    {
        // Represents a custom native ad format, defined by the publisher.
        CustomTemplate
    }
}
