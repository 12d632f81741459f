namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handler of in-app purchase effect.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Gets the key of Android merchant application.
        /// </summary>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Processes the completed in-app purchase product.
        /// </summary>
        /// <param name="result">
        /// The purchase result of in-app purchase operation, which indicates
        /// whether the reward should be delivered.
        ///</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Returns if a sku is a valid in-app product.
        /// </summary>
        /// <param name="sku">The Stock Keeping Unit (SKU) of Android application product which is suppose to be purchased</param>
        /// <returns>
        /// <c>true</c> if the specified sku is valid; otherwise, <c>false</c>.
        /// </returns>
        bool IsValidPurchase(string sku);
    }
}
