/*
 * Keeps one object alive across scenes that holds the current run's lives, target score and level
 * in fields, and wraps PlayerPrefs for saved progress, settings, coins and scores. Awake first
 * makes sure only one instance survives a scene load, then sets every saved key to 0 the first
 * time no marker key is found. Other scripts reach it through the static instance, and
 * GamePlayController reads it in its own Start. Each getter reads PlayerPrefs directly, so those
 * values persist between sessions, while the three run fields live only in memory and are reset by
 * callers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    public static GameController instance;

    /// <summary>
    /// Keys under which each value is stored in PlayerPrefs; renaming one leaves the value saved
    /// under the old key unread.
    /// </summary>
    private const string SELECTED_BALL = "Selected Ball";
    private const string SCORE = "Score";
    private const string WORLD_TWO = "World Two";
    private const string WORLD_THREE = "World Three";
    private const string WORLD_FOUR = "World Four";
    private const string WORLD_FIVE = "World Five";
    private const string WORLD_SIX = "World Six";
    private const string SOUND = "Sound";
    private const string MUSIC = "Music";
    private const string TARGET_SCORE = "Target Score";
    private const string PLAY_COIN = "Play Coin";
    private const string HIGH_SCORE = "High Score";

    /// <summary>
    /// Run state kept only in memory: Start sets 10 lives, target 20 and level 1, and
    /// GamePlayController.Restart and MainMenu reset the same three values.
    /// </summary>
    public int NumberOfLife;
    public int TargetScore;
    public int Level;

    void Awake()
    {
        // The single-instance check comes first so that a duplicate arriving with a reloaded scene
        // destroys itself; the seeding that follows acts only once because of its marker key.
        MakeSingleton();
        IsGameStartFirstTime();
    }

    void Start()
    {
        // These defaults apply when this object starts; after that, only the callers in
        // GamePlayController put them back.
        NumberOfLife = 10;
        TargetScore = 20;
        Level = 1;
    }

    //SETING GAME CONTROLLER AS SINGLETON
    private void MakeSingleton()
    {
        // A second copy, as when a scene holding this object loads again, destroys itself so that
        // the first instance and its run state survive.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    //INITIALIZING ALL SAVED DATA AT START
    void IsGameStartFirstTime()
    {
        // A missing marker means no earlier seeding: every stored key is deleted, including any
        // not listed here, each known key is set to 0, and the marker is then written so later
        // launches skip this block.
        if (!PlayerPrefs.HasKey("GameKey98"))
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt(SOUND, 0);
            PlayerPrefs.SetInt(MUSIC, 0);
            PlayerPrefs.SetInt(TARGET_SCORE, 0);
            PlayerPrefs.SetInt(PLAY_COIN, 0);
            PlayerPrefs.SetInt(SCORE, 0);
            PlayerPrefs.SetInt(SELECTED_BALL, 0);
            PlayerPrefs.SetInt(HIGH_SCORE, 0);
            PlayerPrefs.SetInt(WORLD_TWO, 0);
            PlayerPrefs.SetInt(WORLD_THREE, 0);
            PlayerPrefs.SetInt(WORLD_FOUR, 0);
            PlayerPrefs.SetInt(WORLD_FIVE, 0);
            PlayerPrefs.SetInt(WORLD_SIX, 0);
            PlayerPrefs.SetInt("GameKey98", 0);
            return;
        }
    }

    //WORLD SAVE SYSTEM
    public void SetWorldTwo(int worldTwo)
    {
        // Each Set writes straight into PlayerPrefs with no range check, and each Get returns
        // PlayerPrefs.GetInt, which yields 0 for a key that was never written.
        PlayerPrefs.SetInt(WORLD_TWO, worldTwo);
    }

    public int GetWorldTwo()
    {
        return PlayerPrefs.GetInt(WORLD_TWO);
    }

    public void SetWorldThree(int worldThree)
    {
        PlayerPrefs.SetInt(WORLD_THREE, worldThree);
    }

    public int GetWorldThree()
    {
        return PlayerPrefs.GetInt(WORLD_THREE);
    }

    public void SetWorldFour(int worldFour)
    {
        PlayerPrefs.SetInt(WORLD_FOUR, worldFour);
    }

    public int GetWorldFour()
    {
        return PlayerPrefs.GetInt(WORLD_FOUR);
    }

    public void SetWorldFive(int worldFive)
    {
        PlayerPrefs.SetInt(WORLD_FIVE, worldFive);
    }

    public int GetWorldFive()
    {
        return PlayerPrefs.GetInt(WORLD_FIVE);
    }

    public void SetWorldSix(int worldSix)
    {
        PlayerPrefs.SetInt(WORLD_SIX, worldSix);
    }

    public int GetWorldSix()
    {
        return PlayerPrefs.GetInt(WORLD_SIX);
    }

    //BALL SHOP SAVE SYSTEM
    public void SetSelectedBall(int selectedBall)
    {
        PlayerPrefs.SetInt(SELECTED_BALL, selectedBall);
    }

    public int GetSelectedBall()
    {
        return PlayerPrefs.GetInt(SELECTED_BALL);
    }

    // GAME DATA SAVE SYSTEM
    public void SetHighScore(int highScore)
    {
        PlayerPrefs.SetInt(HIGH_SCORE, highScore);
    }

    public int GetHighScore()
    {
        return PlayerPrefs.GetInt(HIGH_SCORE);
    }

    public void SetScore(int score)
    {
        PlayerPrefs.SetInt(SCORE, score);
    }

    public int GetScore()
    {
        return PlayerPrefs.GetInt(SCORE);
    }
    public void SetTargetScore(int targetScore)
    {
        PlayerPrefs.SetInt(TARGET_SCORE, targetScore);
    }

    public int GetTargetScore()
    {
        return PlayerPrefs.GetInt(TARGET_SCORE);
    }

    public void SetPlayCoin(int playCoin)
    {
        // Coin balance; AddTime in GamePlayController writes the reduced balance back through this
        // method.
        PlayerPrefs.SetInt(PLAY_COIN, playCoin);
    }

    public int GetPlayCoin()
    {
        return PlayerPrefs.GetInt(PLAY_COIN);
    }

    public void SetSound(int sound)
    {
        PlayerPrefs.SetInt(SOUND, sound);
    }

    public int GetSound()
    {
        return PlayerPrefs.GetInt(SOUND);
    }

    public void SetMusic(int music)
    {
        PlayerPrefs.SetInt(MUSIC, music);
    }

    public int GetMusic()
    {
        return PlayerPrefs.GetInt(MUSIC);
    }

}
