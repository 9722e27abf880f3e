/*
 * Drives the main menu through Session commands and checks what the game prints, which objects are
 * shown, text values and stored PlayerPrefs. Each test starts a new Session, most go straight to
 * the menu with ToMenu, and a few play a scene with ToPlay to see that a menu choice carries into
 * play. Coin totals are set with PlayerPrefs.SetInt before a purchase, so prices can be read back
 * from the balance left.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashCountsUpThenOpensTheMenuAfterAboutFourAndAHalfSeconds()
    {
        var session = new Session();
        session.Run("wait 1");
        // After one second the splash counter reads 22%; after 4.4 seconds in all it reads 98%,
        // and 0.2 seconds more, 4.6 in all, opens the menu.
        Assert.Equal("22%", session.Text("dotOne"));
        session.Run("wait 3.4");
        Assert.Equal("98%", session.Text("dotOne"));
        Assert.Contains("scene: MainMenu", session.Run("wait 0.2"));
    }

    [Fact]
    public void SoundAndMusicTogglesFlipTheSettingTheButtonAndTheMutes()
    {
        var session = new Session().ToMenu();
        // The click is still printed on the tap that turns sound off; the stored Sound value then
        // reads 1, and button image 1 replaces image 0.
        Assert.Contains("sound: buttonClick", session.Run("tap SoundButtonChangeMenu"));
        Assert.Equal(1, session.Pref("Sound"));
        Assert.True(session.Shown("soundButtonMenu1") && !session.Shown("soundButtonMenu0"));
        // With sound off, neither the music toggle nor the waits print any sound line, and the
        // menu music track is muted.
        Assert.DoesNotContain("sound:", session.Run("wait 0.1", "tap MusicButtonChangeMenu", "wait 0.1"));
        Assert.True(SoundController.instance.menu.mute);

        // Tapping both toggles again restores sound and unmutes the menu track.
        session.Run("tap SoundButtonChangeMenu", "tap MusicButtonChangeMenu", "wait 0.1");
        Assert.False(SoundController.instance.menu.mute);
        // In a Time world only the timerMode track plays; the challenge, sudden and menu tracks
        // stay muted, while the menu and timerMode objects both still exist.
        session.ToPlay("WorldOneTime");
        Assert.True(SoundController.instance.menu && SoundController.instance.timerMode);
        Assert.False(SoundController.instance.timerMode.mute);
        Assert.True(SoundController.instance.challangeMode.mute && SoundController.instance.suddenMode.mute && SoundController.instance.menu.mute);
    }

    [Fact]
    public void RateUsCountdownGivesAdsThenTheDialogUntilRated()
    {
        var session = new Session().ToMenu();
        // The first three opens of the world panel each show an interstitial.
        for (int play = 0; play < 3; play++)
        {
            Assert.Contains("ad: interstitial closed", session.Run("tap OpenWorld"));
            Assert.True(session.Shown("worldPanel"));
            session.Run("tap Cancle");
        }
        // The fourth open shows the rate-us dialog in place of the ad and the world panel; closing
        // the dialog then shows the ad and the panel.
        Assert.DoesNotContain("ad:", session.Run("tap OpenWorld"));
        Assert.True(session.Shown("rateUsDialog") && !session.Shown("worldPanel"));
        Assert.Contains("ad: interstitial closed", session.Run("tap CloseRateUsDialog"));
        Assert.True(session.Shown("worldPanel") && !session.Shown("rateUsDialog"));

        // Opens five and six pass unchecked; open seven is followed by a tap on the dialog's rate
        // button, which opens the store and still reaches the world panel.
        session.Run("tap Cancle", "tap OpenWorld", "tap Cancle", "tap OpenWorld", "tap Cancle");
        session.Run("tap OpenWorld");
        Assert.Contains("url: market://details?id=", session.Run("tap RateUsfromDialog"));
        Assert.True(session.Shown("worldPanel"));
        // After rating, the tenth open, three after the seventh, shows an ad and the dialog no
        // longer appears.
        session.Run("tap Cancle", "tap OpenWorld", "tap Cancle", "tap OpenWorld", "tap Cancle");
        Assert.Contains("ad: interstitial closed", session.Run("tap OpenWorld"));
        Assert.False(session.Shown("rateUsDialog"));
    }

    [Fact]
    public void BackOpensTheExitPromptOnlyWithNoPanelOpen()
    {
        var session = new Session().ToMenu();
        // With the settings panel or the ball shop open, back leaves the exit prompt closed; with
        // no panel open it shows exitPanel with backPanel behind it.
        session.Run("tap Setting", "back");
        Assert.True(session.Shown("settingPanel") && !session.Shown("exitPanel"));
        session.Run("tap Cancle", "tap OpenBallShopPanel", "back");
        Assert.True(session.Shown("ballShopPanel") && !session.Shown("exitPanel"));
        session.Run("tap Cancle", "back");
        Assert.True(session.Shown("exitPanel") && session.Shown("backPanel"));
        session.Run("tap Cancle");
        Assert.False(session.Shown("exitPanel") || session.Shown("backPanel"));
        // The Exit button opens the prompt, and QuiteApplication reaches Application.Quit, which
        // prints quit and sets Engine.HasQuit.
        session.Run("tap Exit");
        Assert.Contains("quit", session.Run("tap QuiteApplication"));
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void WorldCarouselShowsOnePanelAndStopsAtTheEnds()
    {
        var session = new Session().ToMenu();
        // Lists the indices of worldObject0 to worldObject5 that are shown, so each check also
        // proves that only one panel is visible.
        string[] Shown() => Enumerable.Range(0, 6).Where(i => session.Shown("worldObject" + i)).Select(i => "" + i).ToArray();
        // Back from the first panel stays at 0, and six Next taps from 0 stop at 5 rather than
        // running past the last panel.
        session.Run("tap Back");
        Assert.Equal(new[] { "0" }, Shown());
        session.Run("tap Next", "tap Next");
        Assert.Equal(new[] { "2" }, Shown());
        session.Run("tap Next", "tap Next", "tap Next", "tap Next");
        Assert.Equal(new[] { "5" }, Shown());
    }

    [Fact]
    public void WorldShopUnlocksForItsPriceAndKeepsTheUnlock()
    {
        var session = new Session().ToMenu();
        // 7999 coins buy all five locked worlds and leave 499, so the five prices sum to 7500.
        PlayerPrefs.SetInt("Play Coin", 7999);
        string[] worlds = { "Two", "Three", "Four", "Five", "Six" };
        foreach (string world in worlds)
        {
            Assert.Contains("sound: itemUnlock", session.Run("tap World" + world + "Purchase"));
            // A bought world shows its button set 2 and hides its lock.
            Assert.True(session.Shown("world" + world + "Butttons2") && !session.Shown("world" + world + "Lock"));
        }
        Assert.Equal(499, session.Pref("Play Coin"));
        // Playing World Six and returning rebuilds the menu, which must still show the unlocked
        // button set 0 and the 499 coin total.
        session.Run("tap OpenWorld", "tap WorldSixTime", "wait 5", "tap MainMenu", "wait 0.1");
        Assert.True(session.Shown("worldSixButttons0") && !session.Shown("worldSixButton"));
        Assert.Equal("499", session.Text("worldTotalCoinText"));
    }

    [Fact]
    public void WorldShopShowsTheErrorForTwoSecondsWhenShort()
    {
        var session = new Session().ToMenu();
        // 499 coins are too few for World Two: no unlock sound, the lock stays, the error shows
        // for about two seconds (still shown at 1.9, gone by 2.1), and no coins are taken.
        PlayerPrefs.SetInt("Play Coin", 499);
        Assert.DoesNotContain("itemUnlock", session.Run("tap WorldTwoPurchase"));
        Assert.True(session.Shown("erroeMsg") && session.Shown("worldTwoLock"));
        session.Run("wait 1.9");
        Assert.True(session.Shown("erroeMsg"));
        session.Run("wait 0.2");
        Assert.False(session.Shown("erroeMsg"));
        Assert.Equal(499, session.Pref("Play Coin"));
    }

    [Fact]
    public void BallShopBuysAfterConfirmSelectsOwnedBallsAndSkinsTheNextBall()
    {
        var session = new Session().ToMenu();
        PlayerPrefs.SetInt("Play Coin", 500);
        // Choosing an unowned ball opens a confirm panel; BackToShop closes it without charging.
        session.Run("tap OpenBallShopPanel", "tap SelectBall 3");
        Assert.True(session.Shown("confirmPurchasePanel") && session.Shown("BallShopBack"));
        session.Run("tap BackToShop");
        Assert.False(session.Shown("confirmPurchasePanel") || session.Shown("BallShopBack"));
        Assert.Equal(500, session.Pref("Play Coin"));

        session.Run("tap SelectBall 3");
        // Confirming ball 3 charges 300 of the 500 coins and selects it.
        Assert.Contains("sound: ballPurchase", session.Run("tap ConfirmPurchase"));
        Assert.Equal(200, session.Pref("Play Coin"));
        Assert.Equal(3, session.Pref("Selected Ball"));

        // With 200 left, ball 8 fails with errorMsg and the selection stays on ball 3.
        session.Run("tap SelectBall 8", "tap ConfirmPurchase");
        Assert.True(session.Shown("errorMsg"));
        Assert.Equal(3, session.Pref("Selected Ball"));
        // Owned balls 0 and 3 are chosen without the confirm panel and without a charge.
        session.Run("tap SelectBall 0", "tap SelectBall 3");
        Assert.False(session.Shown("confirmPurchasePanel"));
        Assert.Equal(200, session.Pref("Play Coin"));

        session.Run("tap Cancle");
        // The selection carries into play: the spawned ball uses ballMaterial3.
        session.ToPlay("WorldTwoChallange");
        Assert.Equal("ballMaterial3", session.Find("Ball(Clone)").GetComponent<Renderer>().sharedMaterial.name);
    }

    [Fact]
    public void EachWorldAndModeButtonOpensItsSceneWithTheBannerOnTheWay()
    {
        var session = new Session().ToMenu();
        // For every world and mode pair, Loading reads 98% at 4.4 seconds and the scene is open by
        // 4.6; the closed interstitial comes just before the scene line, and going back to the
        // menu hides the banner.
        foreach (string world in Scenes.Worlds)
            foreach (string mode in Scenes.Modes)
            {
                string scene = "World" + world + mode;
                string printed = session.Run("tap " + scene, "wait 4.4");
                Assert.Equal("Loading", SceneManager.GetActiveScene().name);
                Assert.Equal("98%", session.Text("dotOne"));
                printed += session.Run("wait 0.2");
                Assert.Equal(scene, SceneManager.GetActiveScene().name);
                Assert.Contains("ad: interstitial closed\nscene: " + scene, printed.Replace("\r", ""));
                Assert.Contains("ad: banner hidden", session.Run("tap MainMenu", "wait 0.1"));
            }
    }

    [Fact]
    public void ShareRateButtonAndGameLinkReachThePluginAndTheStore()
    {
        var session = new Session().ToMenu();
        // ShareGame reaches the share plugin through AndroidJavaClass.CallStatic, which prints the
        // class, method and arguments: here the current activity, the message and the store link.
        Assert.Contains("java: com.share.unityplugin.ShareGame.ShareLink(com.unity3d.player.UnityPlayer.currentActivity, " +
            "Best Poket Basketball Game! Try it Now!, https://play.google.com/store/apps/details?id=", session.Run("tap ShareGame"));
        Assert.Contains("url: market://details?id=", session.Run("tap RateFromBtn"));
        // OpenGameLink opens whatever link its argument gives.
        session.Run("tap WorldOneSudden");
        Assert.Contains("url: market://details?id=other", session.Run("tap OpenGameLink market://details?id=other"));
    }
}
