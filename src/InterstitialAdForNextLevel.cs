/// <summary>
/// The ad after the time-up, game-over and mission-complete panels; nothing follows it.
/// </summary>
public class InterstitialAdForNextLevel : InterstitialAdScript
{
    public static InterstitialAdForNextLevel instance;

    void Awake()
    {
        instance = this;
    }

    protected override void AfterAd()
    {
    }
}
