/*
 * Shows a banner, advances a percentage label by 0.004 each fixed step, and once the counter
 * passes 0.9, after about 225 steps, shows one interstitial ad; OpenGameLink opens whatever URL
 * its caller passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{

    [SerializeField] private Text dotOne;
    private bool isAdLoad;
    private float amount = 0f;

    void Start()
    {
        BannerAdScript.instance.ShowBanner();
        isAdLoad = false;
    }

    void FixedUpdate()
    {
        amount += 0.004f;
        float barAmount = Mathf.Clamp01(amount / 0.9f);
        dotOne.text = (barAmount * 100).ToString("####") + "%";
        if (amount > 0.9 && !isAdLoad)
        {
            isAdLoad = true;
            InterstitialAdForLoading.instance.ShowInterstitial(0);
        }
    }

    public void OpenGameLink(string link)
    {
        Application.OpenURL(link);
    }

}
