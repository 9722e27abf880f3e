using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for client side interactions with a google banner.
    /// </summary>
    internal interface IBannerClient
    {
        /// <summary>
        /// This event is called when the banner view closes.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// This event is called when the user is leaving the application after
        /// clicking on an ad.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// This event is called when an ad loaded.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// This event is called if an ad failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// This event is called when the banner view has opened.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Creates the banner view.
        /// </summary>
        /// <param name="adUnitId">Ad unit ID.</param>
        /// <param name="adSize">Ad size.</param>
        /// <param name="position">Position.</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads the ad.
        /// </summary>
        /// <param name="request">Request.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner view on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view from the screen.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
