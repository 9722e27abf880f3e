namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Type of purchase resolution.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is the zero value, so an unset resolution reads as Failure.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct,
    }
}
