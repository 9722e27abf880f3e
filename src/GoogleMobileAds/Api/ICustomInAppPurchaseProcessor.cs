namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface definition for a handler of custom purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the purchase. Call
        /// <see cref="ICustomInAppPurchase.RecordResolution"/> when the developer has
        /// finished the purchase.
        /// </summary>
        /// <param name="purchase">Purchase.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
