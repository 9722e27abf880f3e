/// <summary>
/// The menu's ad before choosing a world: afterwards the world panel opens.
/// </summary>
public class InterstitialAdForPlay : InterstitialAdScript
{
    public static InterstitialAdForPlay instance;

    void Awake()
    {
        instance = this;
    }

    protected override void AfterAd()
    {
        MenuController.instance.OpenWorldPanel();
    }
}
