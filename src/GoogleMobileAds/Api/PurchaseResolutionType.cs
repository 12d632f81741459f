namespace GoogleMobileAds.Api
{
    /// <summary>
    /// In-app purchase result which provides the details of in-app purchase operation.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Unsuccessful purchase operation.
        /// </summary>
        Failure = 0,

        /// <summary>
        /// Successful purchase operation.
        /// </summary>
        Success = 1,

        /// <summary>
        /// The purchase operation was canceled.
        /// </summary>
        Cancelled = 2,

        /// <summary>
        /// Invalid ID of purchasable item.
        /// </summary>
        InvalidProduct = 3
    }
}
