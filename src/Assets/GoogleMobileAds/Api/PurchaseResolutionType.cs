namespace GoogleMobileAds.Api
{
    /// Types of resolution to an in-app purchase.
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Passed to ICustomInAppPurchase.RecordResolution.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }
}
