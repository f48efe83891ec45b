namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The method by which a SKU's purchases can be processed.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Handles the processing of valid in-app purchases.
        /// </summary>
        /// <param name="purchase">The in-app purchase request made by Admob.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
