// Stand-in for the Google Mobile Ads service: the request, size and failed-to-load types that
// IBannerClient names, and the banner and interstitial the game's ad scripts call. An ad loads at
// once; a shown interstitial prints that it was shown, then closes at once and raises OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class BannerView
    {
        private bool loaded, shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => loaded = true;

        /// <summary>Prints only when the banner appears or goes, not on every call.</summary>
        public void Show()
        {
            if (!loaded || shown) return;
            shown = true;
            Engine.Print("ad: banner shown");
        }

        public void Hide()
        {
            if (!shown) return;
            shown = false;
            Engine.Print("ad: banner hidden");
        }
    }

    public class InterstitialAd
    {
        private bool loaded;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("ad: interstitial shown");
            Engine.Print("ad: interstitial closed");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
