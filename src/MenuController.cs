/*
 * Drives the main menu: it opens and closes overlay panels, flips the sound and music buttons,
 * records which game scene to start and loads the Loading scene, and paces interstitial ads
 * against a rate prompt through a PlayerPrefs counter. Buttons call its public methods. Two flags,
 * isPlay and isSetting, decide whether Escape opens the exit panel: Play, OpenWorld, Setting and
 * OpenBallShopPanel set them, and only Cancle clears them. Stored settings are read and written
 * through GameController.instance, and clicks play through SoundController.instance, so both must
 * exist before Start and before the first click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Points at the most recently awakened MenuController; a second one would replace it.
    /// </summary>
    public static MenuController instance;
    [SerializeField]
    private GameObject[] soundButtonMenu;

    [SerializeField]
    private GameObject[] musicButtonMenu;

    [SerializeField]
    private GameObject exitPanel;

    [SerializeField]
    private GameObject settingPanel;

    [SerializeField]
    public GameObject backPanel;

    [SerializeField]
    private GameObject ballShopPanel;

    [SerializeField]
    private GameObject confirmPurchasePanel;

    [SerializeField]
    private GameObject worldPanel;

    /// <summary>
    /// Either flag blocks the Escape exit prompt while a play, settings or shop flow is open;
    /// Cancle is the one place that resets both.
    /// </summary>
    private bool isPlay;
    private bool isSetting;

    /// <summary>
    /// Holds the game scene chosen by a World method; those methods load the Loading scene rather
    /// than this one, leaving the chosen name here.
    /// </summary>
    [HideInInspector]
    public string sceneName;
    public GameObject rateUsDialog;

    // Use this for initialization
    private void Awake()
    {
        instance = this;
    }
    /// <summary>
    /// Each array is indexed directly by the stored setting, so GetSound and GetMusic must return
    /// an index inside the arrays; the toggles below use 0 and 1. Only the matching button is
    /// activated here; the others keep their scene state.
    /// </summary>
    void Start()
    {
        soundButtonMenu[GameController.instance.GetSound()].SetActive(true);
        musicButtonMenu[GameController.instance.GetMusic()].SetActive(true);
    }

    // Update is called once per frame
    private void Update()
    {

        // This runs every frame, so the banner is hidden again on each frame the menu is open, not
        // just once.
        BannerAdScript.instance.HideBanner();
        // GetKey is true on every frame the key is held, so the panels are re-activated each
        // frame; while isPlay or isSetting is set, nothing happens.
        if (Input.GetKey(KeyCode.Escape))
        {
            if (!isPlay && !isSetting)
            {
                exitPanel.SetActive(true);
                backPanel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Marks a play flow as open, so Escape is ignored, and shows the back panel; no scene is
    /// loaded here.
    /// </summary>
    public void Play()
    {
        isPlay = true;
        SoundController.instance.buttonClick.Play();
        backPanel.SetActive(true);
    }

    //----------------====---------------World One Panel---------------====--------===

    public void WorldOneChallange()
    {
        // All eighteen World methods follow this pattern: click sound, store the target scene
        // name, then load the Loading scene. The stored names are the ones PlayerController
        // compares against to pick the Sudden, Time or Challange rules, so renaming a scene means
        // changing both places.
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldOneChallange";
        SceneManager.LoadScene("Loading");
    }

    public void WorldOneSudden()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldOneSudden";
        SceneManager.LoadScene("Loading");
    }

    public void WorldOneTime()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldOneTime";
        SceneManager.LoadScene("Loading");
    }

    //------------------=======-----------World Two Panel----------------=======--------

    public void WorldTwoChallange()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldTwoChallange";
        SceneManager.LoadScene("Loading");
    }

    public void WorldTwoSudden()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldTwoSudden";
        SceneManager.LoadScene("Loading");
    }

    public void WorldTwoTime()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldTwoTime";
        SceneManager.LoadScene("Loading");
    }

    //------------------=======-----------World Three Panel----------------========-------

    public void WorldThreeChallange()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldThreeChallange";
        SceneManager.LoadScene("Loading");
    }

    public void WorldThreeSudden()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldThreeSudden";
        SceneManager.LoadScene("Loading");
    }

    public void WorldThreeTime()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldThreeTime";
        SceneManager.LoadScene("Loading");
    }

    //------------------=======-----------World Four Panel----------------===========---

    public void WorldFourChallange()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldFourChallange";
        SceneManager.LoadScene("Loading");
    }

    public void WorldFourSudden()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldFourSudden";
        SceneManager.LoadScene("Loading");
    }

    public void WorldFourTime()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldFourTime";
        SceneManager.LoadScene("Loading");
    }

    //------------------=======-----------World Five Panel----------------============--

    public void WorldFiveChallange()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldFiveChallange";
        SceneManager.LoadScene("Loading");
    }

    public void WorldFiveSudden()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldFiveSudden";
        SceneManager.LoadScene("Loading");
    }

    public void WorldFiveTime()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldFiveTime";
        SceneManager.LoadScene("Loading");
    }

    //------------------=======-----------World Six Panel----------------===============

    public void WorldSixChallange()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldSixChallange";
        SceneManager.LoadScene("Loading");
    }

    public void WorldSixSudden()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldSixSudden";
        SceneManager.LoadScene("Loading");
    }

    public void WorldSixTime()
    {
        SoundController.instance.buttonClick.Play();
        sceneName = "WorldSixTime";
        SceneManager.LoadScene("Loading");
    }

    public void Exit()
    {
        SoundController.instance.buttonClick.Play();
        // Unlike the Escape path, this shows the exit panel without the back panel and whatever
        // the flags are.
        exitPanel.SetActive(true);
    }

    public void QuiteApplication()
    {
        SoundController.instance.buttonClick.Play();
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }

    /// <summary>
    /// isPlay is set before PlayGame, so Escape stays blocked while the ad or rate dialog is shown.
    /// </summary>
    public void OpenWorld()
    {
        isPlay = true;
        SoundController.instance.buttonClick.Play();
        PlayGame();
    }

    /// <summary>
    /// IsRateUs is a countdown of plays. The first call stores 3 and shows an ad. Later calls
    /// decrement it, and when the stored value is 1 the next call resets it to 3 and opens the rate
    /// dialog instead of the ad, unless RateUsPerform exists. Traced: call one stores 3, call two
    /// 2, call three 1, call four resets to 3 and opens the dialog, and after that the dialog
    /// recurs every third call.
    /// </summary>
    public void PlayGame()
    {
        if (!PlayerPrefs.HasKey("IsRateUs"))
        {
            PlayerPrefs.SetInt("IsRateUs", 3);
            InterstitialAdForPlay.instance.ShowInterstitial(0);
        }
        else
        {
            // rateIndex is the value to store next; 0 means the countdown has run out.
            int rateIndex = PlayerPrefs.GetInt("IsRateUs") - 1;
            Debug.Log("Rate Index : " + PlayerPrefs.GetInt("IsRateUs"));
            if (rateIndex == 0)
            {
                PlayerPrefs.SetInt("IsRateUs", 3);
                // RateUsfromDialog writes RateUsPerform; once that key exists, each run-out shows
                // an ad instead of the dialog.
                if (!PlayerPrefs.HasKey("RateUsPerform"))
                {
                    OpenRateUsDialog();
                }
                else
                {
                    InterstitialAdForPlay.instance.ShowInterstitial(0);
                }
            }
            else
            {
                // A stored value of 0 or less would give rateIndex of -1 or lower, which never
                // equals 0, so the dialog would not appear again until the key is reset.
                PlayerPrefs.SetInt("IsRateUs", rateIndex);
                InterstitialAdForPlay.instance.ShowInterstitial(0);
            }
        }
    }

    //-------==========--------------------Rate US------------=========--------------
    public void RateUsfromDialog()
    {
        // Marks the rating as done, opens the store page and goes straight to the world panel,
        // skipping the ad that CloseRateUsDialog would show.
        rateUsDialog.SetActive(false);
        PlayerPrefs.SetInt("RateUsPerform", 1);
        Application.OpenURL("market://details?id=com.obvavik.basketballshootrealbasketball3d");
        backPanel.SetActive(true);
        worldPanel.SetActive(true);
    }

    public void RateFromBtn()
    {
        // Opens the same store page but does not set RateUsPerform, so the dialog countdown is
        // unaffected.
        Application.OpenURL("market://details?id=com.obvavik.basketballshootrealbasketball3d");
    }

    public void CloseRateUsDialog()
    {
        // Declining also hides the back panel and falls back to the ad that PlayGame would
        // otherwise have shown.
        backPanel.SetActive(false);
        rateUsDialog.SetActive(false);
        InterstitialAdForPlay.instance.ShowInterstitial(0);
    }

    public void OpenRateUsDialog()
    {
        backPanel.SetActive(true);
        rateUsDialog.SetActive(true);
    }

    public void OpenWorldPanel()
    {
        backPanel.SetActive(true);
        worldPanel.SetActive(true);
    }

    public void Cancle()
    {
        // Shared close action: it clears both flags so Escape works again and hides five panels.
        // The rate dialog and the confirm-purchase panel are not touched here.
        isSetting = false;
        isPlay = false;
        SoundController.instance.buttonClick.Play();
        backPanel.SetActive(false);
        exitPanel.SetActive(false);
        settingPanel.SetActive(false);
        ballShopPanel.SetActive(false);
        worldPanel.SetActive(false);
    }

    public void BackToShop()
    {
        // Closes the purchase confirmation and ShopController's BallShopBack object but leaves the
        // shop panel and the back panel open.
        SoundController.instance.buttonClick.Play();
        confirmPurchasePanel.SetActive(false);
        ShopController.instance.BallShopBack.SetActive(false);
    }

    public void Setting()
    {
        // Setting and OpenBallShopPanel both use isSetting, so either one blocks Escape until
        // Cancle.
        isSetting = true;
        SoundController.instance.buttonClick.Play();
        backPanel.SetActive(true);
        settingPanel.SetActive(true);
    }

    public void OpenBallShopPanel()
    {
        isSetting = true;
        SoundController.instance.buttonClick.Play();
        backPanel.SetActive(true);
        ballShopPanel.SetActive(true);
    }

    /// <summary>
    /// Flips the stored sound setting between 0 and 1 and swaps which of the two buttons is
    /// visible. For 0 it hides button 0, stores 1 and shows button 1. A stored value other than 0
    /// or 1 matches neither branch, and the click only plays the sound.
    /// </summary>
    public void SoundButtonChangeMenu()
    {
        SoundController.instance.buttonClick.Play();

        if (GameController.instance.GetSound() == 0)
        {
            soundButtonMenu[0].SetActive(false);
            GameController.instance.SetSound(1);
            soundButtonMenu[GameController.instance.GetSound()].SetActive(true);
        }
        else if (GameController.instance.GetSound() == 1)
        {
            soundButtonMenu[1].SetActive(false);
            GameController.instance.SetSound(0);
            soundButtonMenu[GameController.instance.GetSound()].SetActive(true);
        }
    }

    /// <summary>
    /// The same toggle as SoundButtonChangeMenu, applied to the music setting and the music
    /// buttons.
    /// </summary>
    public void MusicButtonChangeMenu()
    {
        SoundController.instance.buttonClick.Play();

        if (GameController.instance.GetMusic() == 0)
        {
            musicButtonMenu[0].SetActive(false);
            GameController.instance.SetMusic(1);
            musicButtonMenu[GameController.instance.GetMusic()].SetActive(true);
        }
        else if (GameController.instance.GetMusic() == 1)
        {
            musicButtonMenu[1].SetActive(false);
            GameController.instance.SetMusic(0);
            musicButtonMenu[GameController.instance.GetMusic()].SetActive(true);
        }
    }

    /// <summary>
    /// Outside the editor it gets the current Android activity through JNI and passes it, the title
    /// and the store link to a static ShareLink method on a Java class. The three Java handles are
    /// then disposed to release their JNI references. In the editor the call does nothing.
    /// </summary>
    public void ShareGame()
    {
        string title = "Best Poket Basketball Game! Try it Now!";
        string textToSend = "https://play.google.com/store/apps/details?id=com.obvavik.basketballshootrealbasketball3d";
        if (!Application.isEditor)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass sharePlugin = new AndroidJavaClass("com.share.unityplugin.ShareGame");
            sharePlugin.CallStatic("ShareLink", currentActivity, title, textToSend);
            sharePlugin.Dispose();
            currentActivity.Dispose();
            unityPlayer.Dispose();
        }
    }
}
