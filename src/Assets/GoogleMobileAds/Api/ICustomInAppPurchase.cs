namespace GoogleMobileAds.Api
{
    /// Provides information on a custom in-app purchase and methods to
    /// control the resolution of the purchase.
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }
        /// <summary>
        /// Reports how the purchase ended, as one PurchaseResolutionType value.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
