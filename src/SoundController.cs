/*
 * Keeps one set of audio sources alive across scene loads and, every physics step, mutes or
 * unmutes them for the active scene and the two settings read from GameController. Awake runs the
 * singleton check so only the first instance survives. FixedUpdate then sorts the scene into the
 * main menu, a challenge scene, a time scene or a sudden scene and applies that group's mute
 * pattern. A value of 0 from GetSound or GetMusic means unmuted and any other value means muted.
 * Other scripts play clips through SoundController.instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundController : MonoBehaviour
{
    //Public Variables************************************************************
    public static SoundController instance;
    /// <summary>
    /// Background tracks, one per scene group; each branch of FixedUpdate sets only its own group's
    /// track from GetMusic and mutes the others it names.
    /// </summary>
    public AudioSource menu, challangeMode, timerMode, suddenMode;
    /// <summary>
    /// Effect clips played by other scripts; this class only changes their mute flags and never
    /// starts or stops them.
    /// </summary>
    public AudioSource buttonClick, ballThrow, hitBoard, inHoop, timeOver, missionComplete, ballPurchase;
    public AudioSource awesome, perfect, excellent, itemUnlock, levelStart,  timer, countDown, explosion, go;

    //Unity Functions*************************************************************
    private void Awake()
    {
        // Runs before Start in the same scene, so other scripts can use instance from their Start
        // on.
        MakeSingleton();
    }

    /// <summary>
    /// Reapplies the mute flags every physics step, so a changed sound or music setting takes
    /// effect within one step without any notification. In a scene not named in any branch, every
    /// flag keeps its last value.
    /// </summary>
    private void FixedUpdate()
    {

        // In the main menu all three mode tracks are muted whatever the music setting is. Only the
        // click, purchase and unlock effects follow the sound setting, and the gameplay effects
        // keep their last state.
        if (Application.loadedLevelName == "MainMenu")
        {
            challangeMode.mute = true;
            timerMode.mute = true;
            suddenMode.mute = true;
            if (GameController.instance.GetSound() == 0)
            {
                buttonClick.mute = false;
                ballPurchase.mute = false;
                itemUnlock.mute = false;
            }
            else
            {
                buttonClick.mute = true;
                ballPurchase.mute = true;
                itemUnlock.mute = true;
            }

            // A music setting of 0 lets the menu track be heard; any other value silences it.
            if (GameController.instance.GetMusic() == 0)
            {
                menu.mute = false;
            }
            else
            {
                menu.mute = true;
                

            }
        }

        else if (SceneManager.GetActiveScene().name.Equals("WorldOneChallange") ||
            SceneManager.GetActiveScene().name.Equals("WorldTwoChallange") || 
            SceneManager.GetActiveScene().name.Equals("WorldThreeChallange") ||
            SceneManager.GetActiveScene().name.Equals("WorldFourChallange") ||
            SceneManager.GetActiveScene().name.Equals("WorldFiveChallange") ||
            SceneManager.GetActiveScene().name.Equals("WorldSixChallange"))
        {
            // This object survives the scene change, so the menu track is muted in every game
            // scene to keep it from being heard under the mode track.
            menu.mute = true;
            // The challenge group is the only one whose effect list includes missionComplete;
            // ballPurchase and itemUnlock are not changed here.
            if (GameController.instance.GetSound() == 0)
            {
                buttonClick.mute = false;
                ballThrow.mute = false;
                hitBoard.mute = false;
                inHoop.mute = false;
                timeOver.mute = false;
                missionComplete.mute = false;
                awesome.mute = false;
                perfect.mute = false;
                excellent.mute = false;
                levelStart.mute = false;
                timer.mute = false;
                countDown.mute = false;
                explosion.mute = false;
                go.mute = false;
            }
            else
            {
                buttonClick.mute = true;
                ballThrow.mute = true;
                hitBoard.mute = true;
                inHoop.mute = true;
                timeOver.mute = true;
                missionComplete.mute = true;
                awesome.mute = true;
                perfect.mute = true;
                excellent.mute = true;
                levelStart.mute = true;
                timer.mute = true;
                countDown.mute = true;
                explosion.mute = true;
                go.mute = true;
            }

            // Only challangeMode is set in this group; timerMode and suddenMode keep whatever mute
            // state they already had.
            if (GameController.instance.GetMusic() == 0)
            {
                challangeMode.mute = false;
            }
            else
            {
                challangeMode.mute = true;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("WorldOneTime") ||
            SceneManager.GetActiveScene().name.Equals("WorldTwoTime") ||
            SceneManager.GetActiveScene().name.Equals("WorldThreeTime") ||
            SceneManager.GetActiveScene().name.Equals("WorldFourTime") ||
            SceneManager.GetActiveScene().name.Equals("WorldFiveTime") ||
            SceneManager.GetActiveScene().name.Equals("WorldSixTime"))
        {
            // Time scenes use the challenge group's effect list minus missionComplete, whose mute
            // flag is left as it was.
            menu.mute = true;
            if (GameController.instance.GetSound() == 0)
            {
                buttonClick.mute = false;
                ballThrow.mute = false;
                hitBoard.mute = false;
                inHoop.mute = false;
                timeOver.mute = false;
                awesome.mute = false;
                perfect.mute = false;
                excellent.mute = false;
                levelStart.mute = false;
                timer.mute = false;
                countDown.mute = false;
                explosion.mute = false;
                go.mute = false;
            }
            else
            {
                buttonClick.mute = true;
                ballThrow.mute = true;
                hitBoard.mute = true;
                inHoop.mute = true;
                timeOver.mute = true;
                awesome.mute = true;
                perfect.mute = true;
                excellent.mute = true;
                levelStart.mute = true;
                timer.mute = true;
                countDown.mute = true;
                explosion.mute = true;
                go.mute = true;
            }

            if (GameController.instance.GetMusic() == 0)
            {
                timerMode.mute = false;
            }
            else
            {
                timerMode.mute = true;
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("WorldOneSudden") ||
            SceneManager.GetActiveScene().name.Equals("WorldTwoSudden") ||
            SceneManager.GetActiveScene().name.Equals("WorldThreeSudden") ||
            SceneManager.GetActiveScene().name.Equals("WorldFourSudden") ||
            SceneManager.GetActiveScene().name.Equals("WorldFiveSudden") ||
            SceneManager.GetActiveScene().name.Equals("WorldSixSudden"))
        {
            // Sudden scenes use the same effect list as the time scenes, with suddenMode as the
            // music track.
            menu.mute = true;
            if (GameController.instance.GetSound() == 0)
            {
                buttonClick.mute = false;
                ballThrow.mute = false;
                hitBoard.mute = false;
                inHoop.mute = false;
                timeOver.mute = false;
                awesome.mute = false;
                perfect.mute = false;
                excellent.mute = false;
                levelStart.mute = false;
                timer.mute = false;
                countDown.mute = false;
                explosion.mute = false;
                go.mute = false;
            }
            else
            {
                buttonClick.mute = true;
                ballThrow.mute = true;
                hitBoard.mute = true;
                inHoop.mute = true;
                timeOver.mute = true;
                awesome.mute = true;
                perfect.mute = true;
                excellent.mute = true;
                levelStart.mute = true;
                timer.mute = true;
                countDown.mute = true;
                explosion.mute = true;
                go.mute = true;
            }

            if (GameController.instance.GetMusic() == 0)
            {
                suddenMode.mute = false;
            }
            else
            {
                suddenMode.mute = true;
            }
        }

    }
    /// <summary>
    /// The first controller registers itself and is kept through scene loads. A later copy, such as
    /// one in a scene that is loaded again, destroys its own GameObject.
    /// </summary>
    private void MakeSingleton()
    {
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
}
