namespace GoogleMobileAds.Api
{
    /// A object that represents an in-app purchase. This object will be
    /// returned to IDefaultInAppPurchaseProcessor when an in-app purchase was
    /// made.
    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        /// <summary>
        /// Ends this purchase once the processor has received it.
        /// </summary>
        void FinishPurchase();
    }
}
