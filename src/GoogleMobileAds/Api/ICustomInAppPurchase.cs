namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface to be implemented by the product details which provide in-app effect.
    /// 
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the unique identification of product.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the processing result of in-app purchase.
        /// Invoked after the reward is delivered to the user.
        /// </summary>
        /// <param name="resolution">The result of the purchase.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// The customized in-app purchase processor for handling product notification.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the customized in-app purchase product.
        /// </summary>
        /// <param name="purchase">The product which owns in-app effect.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
