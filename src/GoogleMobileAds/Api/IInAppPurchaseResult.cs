namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines an interface for an in app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID of the in app purchase.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }

        /// <summary>
        /// Finishes the purchase. Call when the developer has finished processing the
        /// purchase.
        /// </summary>
        void FinishPurchase();
    }
}
