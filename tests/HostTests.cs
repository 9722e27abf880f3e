/*
 * Checks the scene flow through Session: the splash leads to the main menu, and a chosen world and
 * mode pass through Loading and an interstitial before their scene opens.
 */
using UnityEngine.SceneManagement;
using Xunit;

public class HostTests
{
    [Fact]
    public void SplashOpensTheMainMenu()
    {
        var session = new Session();
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Assert.Contains("scene: MainMenu", session.Run("wait 5"));
    }

    [Fact]
    public void ChosenWorldAndModeOpenThroughLoadingAndTheAd()
    {
        var session = new Session().ToMenu();
        string printed = session.Run("tap OpenWorld", "tap WorldThreeTime", "wait 5");
        Assert.Matches("scene: Loading\n(.*\n)*ad: interstitial shown\nad: interstitial closed\nscene: WorldThreeTime", printed.Replace("\r", ""));
    }
}
