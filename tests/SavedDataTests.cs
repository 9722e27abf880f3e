/*
 * Checks that PlayerPrefs persist across launches and that the game and sound controllers stay
 * single instances. Each test starts the game through a Session that points PlayerPrefs at a
 * temporary file, and reusing that file in a second Session acts as a relaunch.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SavedDataTests
{
    /// <summary>
    /// Every key the first launch must create with the value 0.
    /// </summary>
    static readonly string[] keys =
    {
        "Sound", "Music", "Target Score", "Play Coin", "Score", "Selected Ball", "High Score",
        "World Two", "World Three", "World Four", "World Five", "World Six", "GameKey98",
    };

    [Fact]
    public void FirstLaunchSetsEveryKeyToZeroAndLaterLaunchesKeepThem()
    {
        var first = new Session();
        foreach (string key in keys) Assert.Equal(0, first.Pref(key));
        first.ToMenu().Run("tap SoundButtonChangeMenu");
        PlayerPrefs.SetInt("Play Coin", 700);

        // Passing the first session's file makes this a relaunch rather than a fresh install.
        var second = new Session(first.PrefsFile);
        Assert.Equal(700, second.Pref("Play Coin"));
        // The menu tap changed Sound from 0 to 1, and the relaunch kept it.
        Assert.Equal(1, second.Pref("Sound"));
        Assert.Contains("Play Coin=700", File.ReadAllText(first.PrefsFile));
    }

    [Fact]
    public void FirstLaunchClearsKeysLeftFromBefore()
    {
        string file = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".txt");
        File.WriteAllText(file, "Play Coin=50\nIsRateUs=1\n");
        var session = new Session(file);
        Assert.Equal(0, session.Pref("Play Coin"));
        // Pref returns -1 for a missing key, so the leftover key was deleted, not just set to
        // zero.
        Assert.Equal(-1, session.Pref("IsRateUs"));
    }

    [Fact]
    public void GameAndSoundControllersPersistAndASecondOneDestroysItself()
    {
        var session = new Session();
        GameController game = GameController.instance;
        SoundController sound = SoundController.instance;
        session.ToMenu();
        Assert.True(game != null && sound != null);
        var copy = new GameObject("copy");
        copy.AddComponent<GameController>();
        var soundCopy = new GameObject("sound copy");
        soundCopy.AddComponent<SoundController>();
        // Lets the copies run their startup and destroy themselves; == null uses Unity's
        // destroyed-object check.
        session.Run("wait 0.1");
        Assert.True(copy == null);
        Assert.True(soundCopy == null);
        Assert.Same(game, GameController.instance);
        Assert.Same(sound, SoundController.instance);
    }
}
