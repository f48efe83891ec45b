namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A result of a default in-app billing request.
    /// `Sku`: the in-app purchase item's id.
    /// `FinishPurchase()`: call this method when the resource(s) associated with the in-app purchase have been consumed.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The in-app purchase item's id.
        /// </summary>
        /// <value>The product id.</value>
        string ProductId { get; }

        /// <summary>
        /// This method should be called by the developer when the resource(s) associated with the in-app purchase have been consumed.
        /// This method may not be called if the in-app purchase process is abnormally interrupted or an error occurs.
        /// </summary>
        void FinishPurchase();
    }
}
