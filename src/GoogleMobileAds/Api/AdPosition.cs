namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Screen location to layout a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Member order fixes the integer values, so new positions belong at the end.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
