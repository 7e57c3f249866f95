namespace GoogleMobileAds.Api
{
    /// The setter for GUIDefaultInAppProcessor. Set there to make asynchronous
    /// behavior requests.
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Receives each completed purchase as an IInAppPurchaseResult.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }
    }
}
