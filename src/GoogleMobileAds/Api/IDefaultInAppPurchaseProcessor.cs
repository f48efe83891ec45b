namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The method by which in-app purchases are handled.
    /// </summary>
    /// <see cref="AndroidPublicKey"/>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Handles the processing of valid in-app purchases.
        /// </summary>
        /// <param name="result">The in-app purchase request made by Admob.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determine the validity of the specified purchase.
        /// </summary>
        /// <returns><c>true</c>, if purchase is valid, <c>false</c> otherwise.</returns>
        /// <param name="sku">SKU of the purchase to check.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Android in-app billing (IAB) RSA public key.
        /// For more information on IAB, see the Admob in-app purchase documentation.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
