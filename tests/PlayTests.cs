/*
 * Plays the game's modes through Session and checks scoring, lives, timers, aiming and throwing,
 * level setup, pause and the end-of-run panels. Playing opens the menu and then the given scene
 * with ToPlay. Basket and Miss are used as a scored and a missed throw and, like Run and Throw,
 * return what was printed. Several tests set GameController fields such as Level or NumberOfLife
 * directly and then wait so the game reacts; score and multiplier are read from session.Play, and
 * the clock from TimeController.instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Opens the menu and then the named scene, for tests that start mid-game.
    /// </summary>
    static Session Playing(string scene)
    {
        var session = new Session().ToMenu();
        session.ToPlay(scene);
        return session;
    }

    [Fact]
    public void MissionPanelAndCountdownComeBeforePlay()
    {
        var session = new Session().ToMenu();
        // 4.6 seconds after choosing, the mission panel shows level 1 with the countdown at 3, and
        // a throw is refused.
        session.Run("tap OpenWorld", "tap WorldOneChallange", "wait 4.6");
        Assert.True(session.Shown("missionPanel"));
        Assert.Equal("1", session.Text("missionLevelText"));
        Assert.Equal("3", session.Text("countDownText"));
        Assert.DoesNotContain("ballThrow", session.Throw());
        // Each 0.8 seconds steps the countdown from 3 to 2 to 1 to GO!, and 0.5 seconds after GO
        // the level starts, the panel closes and throws work.
        Assert.Contains("sound: countDown", session.Run("wait 0.8"));
        Assert.Equal("2", session.Text("countDownText"));
        session.Run("wait 0.8");
        Assert.Equal("1", session.Text("countDownText"));
        Assert.Contains("sound: go", session.Run("wait 0.8"));
        Assert.Equal("GO!", session.Text("countDownText"));
        Assert.Contains("sound: levelStart", session.Run("wait 0.5"));
        Assert.False(session.Shown("missionPanel"));
        Assert.Contains("sound: ballThrow", session.Throw());
    }

    [Fact]
    public void DragAimsWithinThreeAndASwipeUpThrowsByItsHeightBand()
    {
        var session = Playing("WorldOneTime");
        GameObject ball = session.Find("Ball(Clone)");
        // Dragging far left or right puts the ball at x -3 or 3 and never beyond; releasing only
        // 40 pixels above the press (440 after 400) throws nothing, so forward velocity stays 0.
        session.Run("press 540 400", "drag 100 420");
        Assert.Equal(-3f, ball.transform.position.x);
        session.Run("drag 1000 440", "release 1000 440");
        Assert.Equal(3f, ball.transform.position.x);
        Assert.Equal(0f, ball.GetComponent<Rigidbody>().velocity.z);

        // Each pair is a release height and the lift expected; from a press at y 100 the swipes
        // rise 100, 600 and 1200 pixels. Velocity is lift upward and 4 forward, both scaled by 180
        // and 0.02, so lift 2.4 gives (0, 8.64, 14.40); each throw leaves a new Player-tagged ball
        // behind.
        foreach (var (height, lift) in new[] { (200, 0.1f), (700, 2.4f), (1300, 2.8f) })
        {
            // The newest Player-tagged object is the ball waiting to be thrown.
            ball = Engine.Objects.Last(o => o.CompareTag("Player"));
            session.Run("press 540 100", "drag 540 " + height, "release 540 " + height);
            Assert.Equal(new Vector3(0f, lift * 180f * 0.02f, 4f * 180f * 0.02f).ToString(), ball.GetComponent<Rigidbody>().velocity.ToString());
            Assert.NotSame(ball, Engine.Objects.Last(o => o.CompareTag("Player")));
        }

        int balls = Engine.Objects.Count(o => o.CompareTag("Player"));
        // Pressing and releasing the thrown ball again changes neither its velocity nor the ball
        // count.
        Engine.Pointer(ball, "OnMouseDown", 540, 1000);
        Engine.Pointer(ball, "OnMouseUp", 540, 1000);
        Assert.Equal(new Vector3(0f, 2.8f * 180f * 0.02f, 4f * 180f * 0.02f).ToString(), ball.GetComponent<Rigidbody>().velocity.ToString());
        Assert.Equal(balls, Engine.Objects.Count(o => o.CompareTag("Player")));

        ball = Engine.Objects.Last(o => o.CompareTag("Player"));
        // A drag right to 900 puts the ball at 3, and a release 100 pixels left of the drag gives
        // sideways band -1, that is a velocity of -3.6.
        session.Run("press 540 400", "drag 900 700", "release 800 900");
        Assert.Equal(3f, ball.transform.position.x);
        Assert.Equal(-1f * 180f * 0.02f, ball.GetComponent<Rigidbody>().velocity.x, 0.001);
    }

    [Fact]
    public void ChallangeScoresByTheMultiplierUntilTheMissionIsComplete()
    {
        var session = Playing("WorldOneChallange");
        // Two baskets score 1 then 2, for 3; the multiplier shown is the next one, 3, and the
        // target of 20 baskets falls to 18.
        session.Basket();
        session.Basket();
        Assert.Equal(3, session.Play.score);
        Assert.Equal("3", session.Text("scoreMultiplierText"));
        Assert.Equal("18", session.Text("targetScoreText"));
        // A miss resets the multiplier to 1; after it 17 more baskets, 19 in all, leave the
        // mission open, and the twentieth completes it.
        session.Miss();
        Assert.Equal(1, session.Play.scoreMultiplier);
        for (int i = 0; i < 17; i++) session.Basket();
        Assert.False(session.Shown("missionCompletePanel"));
        string printed = session.Basket();
        Assert.Contains("sound: missionComplete", printed);
        Assert.True(session.Shown("missionCompletePanel"));
        Assert.Equal("" + session.Play.score, session.Text("completePanelScore"));
        Assert.Equal("" + session.Play.score, session.Text("highScoreTextComplete"));
        // The complete panel shows one coin fewer than the stored total.
        Assert.Equal("" + (session.Pref("Play Coin") - 1), session.Text("coinTextPanelComplete"));
        // Throws are refused once the panel is up, and its interstitial follows within a second.
        Assert.DoesNotContain("ballThrow", session.Throw());
        Assert.Contains("ad: interstitial closed", session.Run("wait 1"));
    }

    [Fact]
    public void NextMissionRaisesLevelAndTargetAddsTimeAndScoresFromOne()
    {
        var session = Playing("WorldTwoChallange");
        // Twenty baskets finish level 1 of World Two.
        for (int i = 0; i < 20; i++) session.Basket();
        TimeController timer = TimeController.instance;
        int before = timer.minute * 60 + timer.second;
        // Next Mission adds 30 to 49 seconds to the clock and sets level 2 with a target of 30.
        session.Run("tap NextMission", "wait 0.3");
        int added = timer.minute * 60 + timer.second - before;
        Assert.InRange(added, 30, 49);
        Assert.Equal("2", session.Text("missionLevelText"));
        Assert.Equal("30", session.Text("targetScoreText"));
        Assert.False(session.Shown("missionCompletePanel"));
        int score = session.Play.score;
        // After the 3 second countdown, the first basket scores 1 again, not the old multiplier,
        // and the target drops to 29.
        session.Run("wait 3");
        session.Basket();
        Assert.Equal(score + 1, session.Play.score);
        Assert.Equal("29", session.Text("targetScoreText"));
    }

    [Fact]
    public void EachChallangeLevelSetsItsHoopMotionAndObstacles()
    {
        var session = Playing("WorldThreeChallange");
        // Hoop animator state expected for levels 1 to 12, in order.
        string[] motions = { "HoopIdle", "HoopIdle", "HoopMove", "HoopIdle", "HoopMoveUpDown", "HoopMove", "HoopMoveSideOne", "HoopIdle", "HoopMoveDownUp", "HoopIdle", "HoopMoveSideTwo", "HoopIdle" };
        for (int level = 1; level <= motions.Length; level++)
        {
            // The level is set directly, and a 0.02 second wait lets the game apply it; only
            // levels 4, 6, 8 and 10 generate obstacles.
            GameController.instance.Level = level;
            session.Run("wait 0.02");
            Assert.Equal(motions[level - 1], session.Find("hoopMove").GetComponent<Animator>().state);
            Assert.Equal(level is 4 or 6 or 8 or 10, session.Play.isObstacleGenerate);
            Assert.Equal("" + level, session.Text("levelText"));
        }
    }

    [Fact]
    public void SuddenMissesCostLivesUntilGameOver()
    {
        var session = Playing("WorldOneSudden");
        // Sudden mode starts with 10 lives; a miss costs one and resets the multiplier, and a
        // basket gives none back.
        Assert.Equal("10", session.Text("lifeText"));
        session.Basket();
        session.Basket();
        session.Miss();
        Assert.Equal("9", session.Text("lifeText"));
        Assert.Equal(1, session.Play.scoreMultiplier);
        session.Basket();
        Assert.Equal("9", session.Text("lifeText"));
        // After eight more misses one life is left, so the tenth miss overall ends the run; the
        // score of 4 is 1 + 2 before the miss and 1 after it.
        for (int i = 0; i < 8; i++) session.Miss();
        Assert.False(session.Shown("gameOverPanel"));
        Assert.Contains("sound: timeOver", session.Miss());
        Assert.True(session.Shown("gameOverPanel"));
        Assert.Equal("4", session.Text("panelScore"));
        Assert.Equal("4", session.Text("highScoreTextGameOver"));
        Assert.Contains("ad: interstitial closed", session.Run("wait 1"));
    }

    [Fact]
    public void SuddenGustsBlowOnlyInTheScoreBands()
    {
        var session = Playing("WorldTwoSudden");
        // Nine baskets score 1 + 2 + ... + 9 = 45, where a throw brings no storm; the tenth basket
        // gives 55, where it does.
        for (int i = 0; i < 9; i++) session.Basket();
        Assert.Equal(45, session.Play.score);
        session.Throw();
        Assert.False(session.Shown("stromParticle"));
        session.Run("trigger Ball Hoop");
        Assert.Equal(55, session.Play.score);
        session.Throw();
        Assert.True(session.Shown("stromParticle"));
        // A new ball is spawned after the throw, so the thrown one is the second-newest
        // Player-tagged object; its wind force is cleared again within 0.3 seconds.
        GameObject thrown = Engine.Objects.Where(o => o.CompareTag("Player")).Reverse().Skip(1).First();
        ConstantForce wind = thrown.GetComponent<ConstantForce>();
        Assert.NotEqual("(0.00, 0.00, 0.00)", wind.relativeForce.ToString());
        session.Run("wait 0.3");
        Assert.Equal("(0.00, 0.00, 0.00)", wind.relativeForce.ToString());
    }

    [Fact]
    public void TimeModeCountsDownAndEndsAtZeroWithOneAddTime()
    {
        var session = new Session().ToMenu();
        // 40 coins pay for one add-time costing 30, leaving too few for another.
        PlayerPrefs.SetInt("Play Coin", 40);
        // The clock starts at one minute once play begins, and the waits below take it down to
        // 00:11 without the warning sound, which starts at 00:10.
        session.Run("tap OpenWorld", "tap WorldOneTime", "wait 5");
        Assert.Equal("01:00", session.Text("timerText"));
        session.Run("wait 4.5");
        Assert.Equal("00:58", session.Text("timerText"));
        session.Run("wait 30");
        Assert.Equal("00:38", session.Text("timerText"));
        // By 00:38 the hoop has switched to HoopMoveSideOne.
        Assert.Equal("HoopMoveSideOne", session.Find("hoopMove").GetComponent<Animator>().state);
        string printed = session.Run("wait 40.5");
        Assert.Equal("00:11", session.Text("timerText"));
        Assert.DoesNotContain("sound: timer", printed);
        Assert.Contains("sound: timer", session.Run("wait 1.5"));
        Assert.Equal("TimerTextAnimation", session.Find("timerText").GetComponent<Animator>().state);
        Assert.Equal("00:10", session.Text("timerText"));
        Assert.Contains("sound: timeOver", session.Run("wait 15"));
        Assert.Equal("00:00", session.Text("timerText"));
        // At 00:00 the try-again panel offers add time and shows a high score of 0, since nothing
        // was scored; an interstitial follows.
        Assert.True(session.Shown("tryAgainPanel") && session.Shown("addTimeObject"));
        Assert.Equal("0", session.Text("highScoreTextTimeUp"));
        Assert.Contains("ad: interstitial closed", session.Run("wait 1"));

        // Add time takes 30 coins, 40 down to 10, and puts about 30 seconds back; when that runs
        // out the offer is hidden, and tapping it anyway shows an error for about two seconds with
        // no charge.
        session.Run("tap AddTime", "wait 1.5");
        Assert.Equal(10, session.Pref("Play Coin"));
        Assert.Equal("00:29", session.Text("timerText"));
        Assert.False(session.Shown("tryAgainPanel"));
        session.Run("wait 43.5");
        Assert.True(session.Shown("tryAgainPanel") && !session.Shown("addTimeObject"));
        session.Run("tap AddTime");
        Assert.True(session.Shown("timePlusErrorMsg"));
        session.Run("wait 2.1");
        Assert.False(session.Shown("timePlusErrorMsg"));
        Assert.Equal(10, session.Pref("Play Coin"));
    }

    [Fact]
    public void EveryFivePointsAddACoin()
    {
        var session = Playing("WorldFourTime");
        // Baskets score 1, 2 and 3; the total of 6 passes five at the third basket, giving one
        // coin, and dummyScore is back at 0.
        session.Basket();
        session.Basket();
        Assert.Equal(0, session.Pref("Play Coin"));
        session.Basket();
        Assert.Equal(1, session.Pref("Play Coin"));
        Assert.Equal(0, session.Play.dummyScore);
    }

    [Fact]
    public void ThreeSixAndNineBasketsInARowGiveTheirPraise()
    {
        var session = Playing("WorldFiveTime");
        // The miss breaks the run, so perfect comes on the third basket after it; excellent and
        // awesome follow at six and nine in a row. Each praise is a spawned object, and Perfect is
        // gone after a second.
        session.Basket();
        session.Basket();
        session.Miss();
        Assert.DoesNotContain("perfect", session.Basket() + session.Basket());
        Assert.Contains("sound: perfect", session.Basket());
        Assert.NotNull(session.Find("Perfect(Clone)"));
        session.Run("wait 1");
        Assert.Null(session.Find("Perfect(Clone)"));
        session.Basket();
        session.Basket();
        Assert.Contains("sound: excellent", session.Basket());
        Assert.NotNull(session.Find("Excellent(Clone)"));
        session.Basket();
        session.Basket();
        Assert.Contains("sound: awesome", session.Basket());
        Assert.NotNull(session.Find("Awesome(Clone)"));
    }

    [Fact]
    public void ObstaclesFlyInObstacleLevelsAndExplodeTheBall()
    {
        var session = Playing("WorldSixChallange");
        // Level 1 makes no obstacles; after switching to level 4 one appears within 1.5 seconds,
        // flies at (10, 30, 0), and is destroyed 1.5 seconds later.
        session.Run("wait 1.6");
        Assert.DoesNotContain(Engine.Objects, o => o.CompareTag("Obstacle"));
        GameController.instance.Level = 4;
        session.Run("wait 1.5");
        GameObject obstacle = Engine.Objects.First(o => o.CompareTag("Obstacle"));
        Assert.Equal("(10.00, 30.00, 0.00)", obstacle.GetComponent<Rigidbody>().velocity.ToString());
        session.Run("wait 1.5");
        Assert.True(obstacle == null);

        session.Throw();
        // The oldest Player-tagged object is the ball just thrown; hitting an obstacle plays an
        // explosion, destroys both and leaves an obstacle particle.
        GameObject ball = Engine.Objects.Where(o => o.CompareTag("Player")).First();
        obstacle = Engine.Objects.Last(o => o.CompareTag("Obstacle"));
        Assert.Contains("sound: explosion", session.Run("hit Ball " + obstacle.name));
        Assert.True(ball == null && obstacle == null);
        Assert.NotNull(session.Find("obstacleParticle(Clone)"));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeAndRestartOrMainMenuResetTheRun()
    {
        var session = new Session().ToMenu();
        // Pausing during the mission countdown holds it at 3 for three seconds; resuming lets it
        // finish.
        session.Run("tap OpenWorld", "tap WorldOneChallange", "wait 5", "tap Pause", "wait 3");
        Assert.Equal("3", session.Text("countDownText"));
        session.Run("tap ResumeGame", "wait 3");
        Assert.False(session.Shown("missionPanel"));
        session.Basket();
        // Back during play opens the pause panel and sets Time.timeScale to 0; throws are refused
        // and the timer holds until resume.
        session.Run("back");
        Assert.True(session.Shown("pausePanel"));
        Assert.Equal(0f, Time.timeScale);
        string timer = session.Text("timerText");
        Assert.DoesNotContain("ballThrow", session.Throw());
        session.Run("wait 5");
        Assert.Equal(timer, session.Text("timerText"));
        session.Run("tap ResumeGame", "wait 3");
        Assert.NotEqual(timer, session.Text("timerText"));
        Assert.False(session.Shown("pausePanel"));

        // Restart and Main Menu each reset timeScale to 1 and the run to level 1, 10 lives and a
        // target of 20, even after lives were changed by hand.
        session.Run("tap Pause", "tap Restart", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("20", session.Text("targetScoreText"));
        Assert.Equal((1, 10, 20), (GameController.instance.Level, GameController.instance.NumberOfLife, GameController.instance.TargetScore));
        Assert.True(session.Shown("missionPanel"));

        session.Run("wait 3");
        session.Basket();
        GameController.instance.NumberOfLife = 3;
        session.Run("tap MainMenu", "wait 0.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal((1, 10, 20), (GameController.instance.Level, GameController.instance.NumberOfLife, GameController.instance.TargetScore));
    }

    [Fact]
    public void BasketLightsTheHeaderLandingStopsItAndTheSkyboxTurns()
    {
        var session = Playing("WorldOneTime");
        Material light = session.Find("animatedObject0").GetComponent<Renderer>().sharedMaterial;
        session.Throw();
        // A basket lights the header and starts the color change; the ball hitting Surface stops
        // it and returns the light material to black.
        session.Run("trigger Ball Hoop", "wait 0.1");
        Assert.True(session.Shown("headerLight") && session.Shown("HeaderBorder"));
        Assert.True(session.Play.isColorChange);
        Assert.NotEqual("RGBA(0.000, 0.000, 0.000, 1.000)", light.color.ToString());
        GameObject ball = session.Find("Ball(Clone)");
        session.Run("hit Ball Surface");
        Assert.False(session.Play.isColorChange);
        Assert.Equal("RGBA(0.000, 0.000, 0.000, 1.000)", light.color.ToString());
        // The landed ball is still there 0.9 seconds later and gone by 1.1.
        session.Run("wait 0.9");
        Assert.True(ball != null);
        session.Run("wait 0.2");
        Assert.True(ball == null);
        // The skybox _Rotation follows twice Time.time, within 0.05.
        Assert.Equal(Time.time * 2, RenderSettings.skybox.GetFloat("_Rotation"), 0.05);
    }
}
