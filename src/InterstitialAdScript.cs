using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Requests one interstitial, shows it when asked and requests the next once it closes. What
/// follows the ad, or follows at once when none is loaded, is up to each scene's script.
/// </summary>
public abstract class InterstitialAdScript : MonoBehaviour
{
    private InterstitialAd interstitial;

    void Start()
    {
        interstitial = new InterstitialAd("ca-app-pub-3940256099942544/1033173712");
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial(int index)
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            AfterAd();
        }
    }

    private void HandleOnAdClosed(object sender, EventArgs args)
    {
        interstitial.LoadAd(new AdRequest.Builder().Build());
        AfterAd();
    }

    protected abstract void AfterAd();
}
