namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines an interface wrapping the GoogleInAppPurchaseProcessor.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {

        /// <summary>
        /// Gets the Android public key.
        /// </summary>
        /// <value>The Android public key.</value>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Processes the completed in app purchase.
        /// </summary>
        /// <param name="result">Result.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines whether is valid purchase the specified sku.
        /// </summary>
        /// <returns><c>true</c> if is valid purchase the specified sku; otherwise,
        /// <c>false</c>.</returns>
        /// <param name="sku">Sku of product to determine validity.</param>
        bool IsValidPurchase(string sku);
    }
}
