namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The resolution of a custom native in-app purchase request.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase did not succeed.
        /// Callback method should **NOT** complete the purchase.
        /// </summary>
        Failure,

        /// <summary>
        /// The purchase was successful.
        /// Callback method should complete the purchase.
        /// </summary>
        Success,

        /// <summary>
        /// The purchase was cancelled.
        /// Callback method should **NOT** complete the purchase.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The product ID was unknown.
        /// Callback method should  **NOT** complete the purchase.
        /// </summary>
        InvalidProduct
    }

    /// <summary>
    /// A custom native in-app purchase request.
    /// `Sku`: the in-app purchase item's id.
    /// `RecordResolution`: the resolution of the in-app purchase event.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The in-app purchase item's id.
        /// </summary>
        /// <value>The product id.</value>
        string ProductId { get; }

        /// <summary>
        /// Record the in-app purchase event with a specified resolution.
        /// </summary>
        /// <param name="resolution">Purchase Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
