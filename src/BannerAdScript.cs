using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Keeps one banner across scenes: requested once, shown by the loading screen and hidden by the
/// menu.
/// </summary>
public class BannerAdScript : MonoBehaviour
{
    public static BannerAdScript instance;
    private BannerView bannerView;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            bannerView = new BannerView("ca-app-pub-3940256099942544/6300978111", AdSize.Banner, AdPosition.Bottom);
            bannerView.LoadAd(new AdRequest.Builder().Build());
        }
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }
}
