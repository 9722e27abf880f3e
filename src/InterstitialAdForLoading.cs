using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen's ad: afterwards the scene that the menu chose opens.
/// </summary>
public class InterstitialAdForLoading : InterstitialAdScript
{
    public static InterstitialAdForLoading instance;

    void Awake()
    {
        instance = this;
    }

    protected override void AfterAd()
    {
        SceneManager.LoadScene(MenuController.instance.sceneName);
    }
}
