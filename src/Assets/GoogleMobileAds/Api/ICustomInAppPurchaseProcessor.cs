namespace GoogleMobileAds.Api
{
    /// Defines in-app purchase behavior interface.
    /// Create a processor that implements this interface and set it on an
    /// AdLoader to make synchronous behavior requests.
    public interface ICustomInAppPurchaseProcessor
    {
        /// The processor's receiver will call this method when an in-app
        /// purchase occurs.
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
