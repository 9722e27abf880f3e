/*
 * Runs one round in a ball-shooting scene. It shows a mission panel with a 3-2-1 countdown, tracks
 * score, coins and pause flags, and opens the time-up, game-over or mission-complete panel when
 * other scripts call it. The scene name picks the mode: in the six Challange scenes the
 * GameController level chooses, each frame, a hoop animation and whether obstacles spawn, and the
 * six Sudden scenes show a lives counter. isStop, isPause and isMissionComplete gate the Escape
 * pause and the end panels, and the buttons handled here change Time.timeScale and
 * GameController's run fields before resuming, reloading or leaving the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake to the newest instance with no duplicate check, so HoopController and other
    /// scripts always reach the copy in the current scene.
    /// </summary>
    public static GamePlayController instance;

    [SerializeField]
    private Text countDownText;
    [SerializeField]
    private GameObject missionCompleteObject;
    [SerializeField]
    private GameObject timePlusErrorMsg;
    [SerializeField]
    private GameObject addTimeObject;
    [SerializeField]
    private GameObject cameraAnimation;
    /// <summary>
    /// Needs at least five renderers, because both color methods index entries 0 through 4.
    /// </summary>
    [SerializeField]
    private GameObject[] animatedObject;
    [SerializeField]
    public Animator hoopAnimation;
    [SerializeField]
    public Animator hoopMove;
    [SerializeField]
    public Animator highScoreTimeUpAnim;
    [SerializeField]
    public Animator highScoreCompleteUpAnim;

    public GameObject pausePanel;
    public GameObject gameOverPanel;
    public GameObject tryAgainPanel;
    public GameObject backPanel;
    public GameObject missionPanel;
    public GameObject missionCompletePanel;
    public GameObject plusOneFloatigText;
    public GameObject stromParticle;
    public GameObject headerLight;
    public GameObject obstacleObject;
    public GameObject obstacleParticle;
    public GameObject plusSecondParticle;
    public GameObject extraSecondClock;
    public GameObject HeaderBorder;
    public GameObject highScoreObject;

    public Text panelScore;
    public Text completePanelScore;
    public Text levelText;
    public Text missionLevelText;
    public Text highScoreTextTimeUp;
    public Text highScoreTextGameOver;
    public Text highScoreTextComplete;
    public Text coinTextPanelComplete;
    public Text coinTextPanelTryAgain;

    public TextMesh scoreText;
    public TextMesh scoreMultiplierText;
    public TextMesh targetScoreText;
    public TextMesh lifeText;

    [HideInInspector]
    public int score;
    [HideInInspector]
    public int scoreMultiplier;
    [HideInInspector]
    public int targetScore;
    [HideInInspector]
    public int dummyScore;
    [HideInInspector]
    public int playCoin;
    [HideInInspector]
    public int highScore;

    /// <summary>
    /// Set when Escape opens the pause panel and cleared by ResumeGame, so holding the key does not
    /// reopen the panel every frame.
    /// </summary>
    [HideInInspector]
    public bool isPause;
    /// <summary>
    /// True during the countdown and while an end panel is open; it blocks the Escape pause and is
    /// cleared by MissionOk or by a successful AddTime.
    /// </summary>
    [HideInInspector]
    public bool isStop;
    /// <summary>
    /// Set by MissionComplete; while it is true, TryAgainPanel and GameOverPanel return without
    /// acting and Escape is ignored, until MissionOk clears it.
    /// </summary>
    [HideInInspector]
    public bool isMissionComplete;
    [HideInInspector]
    public bool isObstacleGenerate;
    /// <summary>
    /// Floating text prefabs; HoopController spawns entries 0, 1 and 2 at the third, sixth and
    /// ninth basket, so at least three are needed.
    /// </summary>
    public GameObject[] flotingText;

    /// <summary>
    /// When true, Update gives the animated objects new random colors every frame.
    /// </summary>
    public bool isColorChange;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The order matters: the objects turn black first, the coin balance is cached for AddTime,
        // the in-memory target is saved so NextMission can read it back, and MissionPlayPanel
        // starts the countdown with isStop set.
        StartAnimatedColorOfObject();
        playCoin = GameController.instance.GetPlayCoin();
        GameController.instance.SetTargetScore(GameController.instance.TargetScore);
        scoreMultiplier = 1;
        MissionPlayPanel();
        if (SceneManager.GetActiveScene().name.Equals("WorldOneSudden") ||
        SceneManager.GetActiveScene().name.Equals("WorldTwoSudden") ||
        SceneManager.GetActiveScene().name.Equals("WorldThreeSudden") ||
        SceneManager.GetActiveScene().name.Equals("WorldFourSudden") ||
        SceneManager.GetActiveScene().name.Equals("WorldFiveSudden") ||
        SceneManager.GetActiveScene().name.Equals("WorldSixSudden"))
        {
            // Only Sudden scenes show lives; the count comes from GameController, which keeps it
            // across scene reloads.
            lifeText.text = "" + GameController.instance.NumberOfLife;
        }
    }

    void Update()
    {
        if (isColorChange)
        {
            AnimatedColorChange();
        }

        // In Challange scenes this runs every frame, rewriting the target and level labels and
        // replaying the chosen hoop state; a negative target is shown as 0.
        if (SceneManager.GetActiveScene().name.Equals("WorldOneChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldTwoChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldThreeChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldFourChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldFiveChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldSixChallange"))
        {
            targetScoreText.text = "" + GameController.instance.TargetScore;
            levelText.text = "" + GameController.instance.Level;
            if (GameController.instance.TargetScore < 0)
            {
                instance.targetScoreText.text = "0";
            }
            // Levels 3 and 6 use HoopMove, 5 and 9 the two vertical clips, 7 and 11 the two side
            // clips, and 4, 8 and 10 keep the hoop idle. Even levels 4 to 10 turn obstacles on.
            // Levels 1, 2 and any level above 11 fall to the last branch: idle hoop, no obstacles.
            // Example: level 6 sets isObstacleGenerate to true and plays HoopMove.
            if (GameController.instance.Level == 3)
            {
                isObstacleGenerate = false;
                hoopMove.Play("HoopMove");
            }
            else if (GameController.instance.Level == 4)
            {
                isObstacleGenerate = true;
                hoopMove.Play("HoopIdle");
            }
            else if (GameController.instance.Level == 5)
            {
                isObstacleGenerate = false;
                hoopMove.Play("HoopMoveUpDown");
            }
            else if (GameController.instance.Level == 6)
            {
                isObstacleGenerate = true;
                hoopMove.Play("HoopMove");
            }
            else if (GameController.instance.Level == 7)
            {
                isObstacleGenerate = false;
                hoopMove.Play("HoopMoveSideOne");
            }
            else if (GameController.instance.Level == 8)
            {
                isObstacleGenerate = true;
                hoopMove.Play("HoopIdle");
            }
            else if (GameController.instance.Level == 9)
            {
                isObstacleGenerate = false;
                hoopMove.Play("HoopMoveDownUp");
            }
            else if (GameController.instance.Level == 10)
            {
                isObstacleGenerate = true;
                hoopMove.Play("HoopIdle");
            }
            else if (GameController.instance.Level == 11)
            {
                isObstacleGenerate = false;
                hoopMove.Play("HoopMoveSideTwo");
            }
            else
            {
                isObstacleGenerate = false;
                hoopMove.Play("HoopIdle");
            }
        }
        //For Backbutton
        if (Input.GetKey(KeyCode.Escape) && !isPause && !isStop && !isMissionComplete)
        {
            isPause = true;
            Pause();
        }
    }

    //RESTART THE GAME
    public void Restart()
    {
        SoundController.instance.buttonClick.Play();
        // timeScale goes back to 1 because a pause may have frozen it, and the run fields are
        // reset before the reload so the scene starts again at level 1 with 10 lives and target
        // 20.
        Time.timeScale = 1f;
        backPanel.SetActive(false);
        GameController.instance.Level = 1;
        GameController.instance.NumberOfLife = 10;
        GameController.instance.TargetScore = 20;
        Application.LoadLevel(Application.loadedLevel);
    }

    //BACK TO MAIN MENU
    public void MainMenu()
    {
        SoundController.instance.buttonClick.Play();
        // Same reset as Restart; timeScale is global, so without restoring it the menu would load
        // frozen when this is called from the pause panel.
        GameController.instance.TargetScore = 20;
        GameController.instance.Level = 1;
        GameController.instance.NumberOfLife = 10;
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    //PAUSE THE GAME
    public void Pause()
    {
        SoundController.instance.buttonClick.Play();
        backPanel.SetActive(true);
        pausePanel.SetActive(true);
        // A timeScale of 0 also stalls the WaitForSeconds coroutines and Invoke calls in this
        // class, since both run on scaled time.
        Time.timeScale = 0f;
    }

    //RESUME FROM PAUSE
    public void ResumeGame()
    {
        // Clearing isPause re-arms the Escape check in Update.
        isPause = false;
        SoundController.instance.buttonClick.Play();
        pausePanel.SetActive(false);
        backPanel.SetActive(false);
        Time.timeScale = 1f;
    }

    //FOR LOADING ADS
    public void LoadAds()
    {
        InterstitialAdForNextLevel.instance.ShowInterstitial(0);
    }

    //TIME UP PANEL
    public void TryAgainPanel()
    {
        if (!isMissionComplete)
        {
            // Invoke finds LoadAds by its name, so renaming that method stops the ad from showing.
            Invoke("LoadAds", 1f);
            // The add-time offer appears only when TimeController reports a counter of exactly 1.
            if (TimeController.instance.timeUpCounter == 1)
            {
                addTimeObject.SetActive(true);
            }
            else
            {
                addTimeObject.SetActive(false);
            }
            coinTextPanelTryAgain.text = "" + GameController.instance.GetPlayCoin();
            isStop = true;
            SoundController.instance.timeOver.Play();
            backPanel.SetActive(true);
            panelScore.text = "" + score;
            tryAgainPanel.SetActive(true);
            // On a new best, backPanel is hidden and the high score popup is shown instead;
            // HighScoreOk later brings back backPanel and the try-again panel. Example: a score of
            // 25 against a highScore of 18 saves 25 and plays the animation.
            if (score > highScore)
            {
                backPanel.SetActive(false);
                highScore = score;
                GameController.instance.SetHighScore(highScore);
                highScoreObject.SetActive(true);
                highScoreTimeUpAnim.Play("HighScoreAnimation");
            }
            // Read back from PlayerPrefs, so it shows the value that may just have been saved
            // above.
            highScoreTextTimeUp.text = "" + GameController.instance.GetHighScore();
        }
    }

    //ADD TIME
    public void AddTime()
    {
        // Needs at least the 30 coins it costs; a smaller balance shows the error message.
        if (playCoin >= 30)
        {
            SoundController.instance.buttonClick.Play();
            // Example: 45 coins become 15 and are saved at once through GameController; play
            // resumes by clearing isStop and calling TimeController.setTime(0, 30).
            playCoin = playCoin - 30;
            GameController.instance.SetPlayCoin(playCoin);
            isStop = false;
            TimeController.instance.setTime(0, 30);
            tryAgainPanel.SetActive(false);
            backPanel.SetActive(false);
            highScoreObject.SetActive(false);
        }
        else
        {
            timePlusErrorMsg.SetActive(true);
            // The error message hides itself after two seconds of scaled time.
            StartCoroutine(WaitForHideError());
        }
    }

    //HIGH SCORE OK
    public void HighScoreOk()
    {
        // Closes the popup that TryAgainPanel opens on a new best and restores the panels it hid.
        highScoreObject.SetActive(false);
        backPanel.SetActive(true);
        panelScore.text = "" + score;
        tryAgainPanel.SetActive(true);
    }

    //GAME OVER PANEL
    public void GameOverPanel()
    {
        // Works like TryAgainPanel, but without the add-time offer or the high score popup; a new
        // best is still saved and its animation played.
        if (!isMissionComplete)
        {
            Invoke("LoadAds", 1f);
            isStop = true;
            gameOverPanel.SetActive(true);
            backPanel.SetActive(true);
            panelScore.text = "" + score;
            if (score > highScore)
            {
                highScore = score;
                GameController.instance.SetHighScore(highScore);
                highScoreTimeUpAnim.Play("HighScoreAnimation");
            }
            highScoreTextGameOver.text = "" + GameController.instance.GetHighScore();
            SoundController.instance.timeOver.Play();
            coinTextPanelTryAgain.text = "" + GameController.instance.GetPlayCoin();
        }
    }

    //SET SCORE
    public void SetScore(int score)
    {
        // The parameter hides the score field, so only the label changes and the field keeps its
        // value.
        scoreText.text = "" + score;
    }

    public void MissionOk()
    {
        SoundController.instance.levelStart.Play();
        // Reached at the end of WaitForCountDown; it enables the camera Animator, blanks the
        // countdown and clears both isStop and isMissionComplete, so play and the Escape pause
        // resume.
        cameraAnimation.GetComponent<Animator>().enabled = true;
        countDownText.text = " ";
        missionPanel.SetActive(false);
        backPanel.SetActive(false);
        isStop = false;
        isMissionComplete = false;
    }

    //MISSION PLAY PANEL SHOW 
    public void MissionPlayPanel()
    {
        // isStop is set before the countdown starts so that Escape cannot pause during it.
        isStop = true;
        if (SceneManager.GetActiveScene().name.Equals("WorldOneChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldTwoChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldThreeChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldFourChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldFiveChallange") ||
        SceneManager.GetActiveScene().name.Equals("WorldSixChallange"))
        {
            missionLevelText.text = "" + GameController.instance.Level;
        }
        backPanel.SetActive(true);
        missionPanel.SetActive(true);
        // The countdown takes 0.8 s for each digit and 0.5 s after GO, 2.9 s in all, and then
        // calls MissionOk.
        StartCoroutine(WaitForCountDown());
    }

    //MISSION PLAY COMPLETE PANEL SHOW
    public void MissionComplete()
    {
        Invoke("LoadAds", 1f);
        // The flag is set first so that any later time-up or game-over call does nothing for this
        // round.
        isMissionComplete = true;
        SoundController.instance.missionComplete.Play();
        if (score > highScore)
        {
            highScore = score;
            GameController.instance.SetHighScore(highScore);
            highScoreCompleteUpAnim.Play("HighScoreAnimation");
        }
        highScoreTextComplete.text = "" + GameController.instance.GetHighScore();
        coinTextPanelComplete.text = "" + GameController.instance.GetPlayCoin();
        missionCompleteObject.SetActive(true);
        panelScore.text = "" + score;
        completePanelScore.text = "" + score;
        missionCompletePanel.SetActive(true);
    }

    //NEXT MISSION SETUP
    public void NextMission()
    {
        SoundController.instance.buttonClick.Play();
        // ballCount goes back to 0 so the rewards at 3, 6 and 9 baskets can fire again on the new
        // level.
        HoopController.instance.ballCount = 0;
        // The target is read back from PlayerPrefs, raised by 10 and saved again; example: a saved
        // 20 becomes 30 while level 1 becomes 2.
        GameController.instance.TargetScore = GameController.instance.GetTargetScore();
        GameController.instance.TargetScore = GameController.instance.TargetScore + 10;
        GameController.instance.Level = GameController.instance.Level + 1;
        TimeController.instance.AddExtraSeconds();
        GameController.instance.SetTargetScore(GameController.instance.TargetScore);

        instance.scoreMultiplier = 1;
        instance.scoreMultiplierText.text = "1";

        missionCompletePanel.SetActive(false);
        // Waits 0.2 s before MissionPlayPanel, which sets isStop again and reruns the countdown.
        StartCoroutine(WaitForMissionPanel());
        missionCompleteObject.SetActive(false);
        cameraAnimation.GetComponent<Animator>().enabled = true;
    }

    //FOR COLOR CHANGE
    public void AnimatedColorChange()
    {
        // Random.Range with int bounds excludes the upper bound, so each channel is 0 to 254
        // divided by 255, about 0 to 0.996, with alpha 1; example: 51 gives 0.2.
        animatedObject[0].GetComponent<Renderer>().material.color = new Color((float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, 1);
        animatedObject[1].GetComponent<Renderer>().material.color = new Color((float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, 1);
        animatedObject[2].GetComponent<Renderer>().material.color = new Color((float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, 1);
        animatedObject[3].GetComponent<Renderer>().material.color = new Color((float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, 1);
        animatedObject[4].GetComponent<Renderer>().material.color = new Color((float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, (float)Random.Range(0, 255) / 255, 1);
    }

    public void StartAnimatedColorOfObject()
    {
        // All five objects start black before any random coloring.
        animatedObject[0].GetComponent<Renderer>().material.color = new Color(0, 0, 0);
        animatedObject[1].GetComponent<Renderer>().material.color = new Color(0, 0, 0);
        animatedObject[2].GetComponent<Renderer>().material.color = new Color(0, 0, 0);
        animatedObject[3].GetComponent<Renderer>().material.color = new Color(0, 0, 0);
        animatedObject[4].GetComponent<Renderer>().material.color = new Color(0, 0, 0);
    }

    IEnumerator WaitForMissionPanel()
    {
        yield return new WaitForSeconds(0.2f);
        MissionPlayPanel();
    }

    IEnumerator WaitForHideError()
    {
        yield return new WaitForSeconds(2f);
        timePlusErrorMsg.SetActive(false);
    }
    IEnumerator WaitForCountDown()
    {
        // Each digit plays the countdown sound; GO plays a separate one.
        countDownText.text = "3";
        SoundController.instance.countDown.Play();
        yield return new WaitForSeconds(0.8f);
        countDownText.text = "2";
        SoundController.instance.countDown.Play();
        yield return new WaitForSeconds(0.8f);
        countDownText.text = "1";
        SoundController.instance.countDown.Play();
        yield return new WaitForSeconds(0.8f);
        countDownText.text = "GO!";
        SoundController.instance.go.Play();
        yield return new WaitForSeconds(0.5f);
        MissionOk();
    }
}
