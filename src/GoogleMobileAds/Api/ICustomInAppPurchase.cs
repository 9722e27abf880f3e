namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines an interface for processing a custom purchase type.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }

        /// <summary>
        /// Record the purchase resolution.
        /// </summary>
        /// <param name="resolution">Resolution.</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
