using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the game through the host, with its own PlayerPrefs file and captured output.
/// </summary>
public sealed class Session
{
    readonly StringWriter output = new StringWriter();

    public Session(string prefsFile = null)
    {
        PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Engine.Reset();
        Engine.Output = output;
        Program.Start();
    }

    public string PrefsFile { get; }

    /// <summary>Runs the commands and returns what they printed; a script's exception fails the test.</summary>
    public string Run(params string[] commands)
    {
        int from = output.ToString().Length;
        foreach (string command in commands) Program.Run(command);
        string printed = output.ToString().Substring(from);
        Assert.DoesNotContain("error:", printed);
        return printed;
    }

    public GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    public bool Shown(string name) => Find(name) is GameObject go && go.activeSelf;

    public string Text(string name) =>
        Find(name) is GameObject go ? go.GetComponent<UnityEngine.UI.Text>()?.text ?? go.GetComponent<TextMesh>()?.text : null;

    public int Pref(string key) => Engine.SavedPrefs.TryGetValue(key, out int value) ? value : -1;

    /// <summary>Touches the waiting ball, swipes it up to the given height and lets go.</summary>
    public string Throw(int height = 700) => Run("press 540 400", "drag 540 " + height, "release 540 " + height);

    /// <summary>A ball thrown into the hoop, then landing on the surface.</summary>
    public string Basket() => Throw() + Run("trigger Ball Hoop", "hit Ball Surface");

    /// <summary>A ball thrown past the hoop into the BallDestroyer.</summary>
    public string Miss() => Throw() + Run("trigger Ball BallDestroyer", "hit Ball Surface");

    public GamePlayController Play => GamePlayController.instance;

    /// <summary>From launch to the main menu.</summary>
    public Session ToMenu()
    {
        Run("wait 5");
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        return this;
    }

    /// <summary>From the main menu through the loading screen and its ad to the scene's countdown end.</summary>
    public string ToPlay(string scene)
    {
        string printed = Run("tap OpenWorld", "tap " + scene, "wait 5");
        Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        return printed + Run("wait 3");
    }
}
