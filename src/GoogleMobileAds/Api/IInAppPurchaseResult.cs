namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Context of completed in-app purchase product, which provides the estimated 
    /// value will return to developer.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the unique identification of product.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Record completion  of in-app purchase, 
        /// granting the benefit to the user corresponding to the successful purchase.
        /// </summary>
        void FinishPurchase();
    }
}
