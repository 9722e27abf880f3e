/*
 * Shows one of six world panels at a time and lets Next and Back step through them, clamped to
 * indices 0 to 5. worldIndex is the only state. Each button call plays the click sound through
 * SoundController, moves the index and then activates only the panel at that index. Start shows
 * the first panel and hides the rest.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldSelectController : MonoBehaviour {
    [SerializeField]
    private GameObject[] worldObject;

    /// <summary>
    /// Not serialized and not saved, so it starts at 0 every time the scene loads.
    /// </summary>
    private int worldIndex;
	// Use this for initialization
	void Start () {
        // Unless Next or Back ran before Start, worldIndex is still 0 here, so only the first
        // panel is shown.
        if (worldIndex == 0)
        {
            worldObject[0].SetActive(true);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);
        }
    }
    public void Next()
    {
        // Played before the bounds check, so the click is heard even on the last panel.
        SoundController.instance.buttonClick.Play();
        // Clamps at 5: pressing Next on the last world reapplies panel 5 and does not wrap around.
        if (worldIndex < 5)
            {
            worldIndex++;
            }
        if (worldIndex == 0)
        {
            worldObject[0].SetActive(true);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);
        }
        else if (worldIndex == 1)
        {
            // After each branch exactly one panel is active; moving from 0 to 1 hides panel 0 and
            // shows panel 1.
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(true);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);
        }
        else if (worldIndex == 2)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(true);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);

        }
        else if (worldIndex == 3)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(true);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);
        }
        else if (worldIndex == 4)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(true);
            worldObject[5].SetActive(false);
        }
        else if (worldIndex == 5)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(true);
        }
    }
    public void Back()
    {
        SoundController.instance.buttonClick.Play();
        // Clamps at 0: pressing Back on the first world leaves panel 0 shown.
        if (worldIndex > 0)
        {
            worldIndex--;
        }
        // Uses the same mapping from index to panel as Next, so both buttons leave the view
        // matching worldIndex.
        if (worldIndex == 0)
        {
            worldObject[0].SetActive(true);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);
        }
        else if (worldIndex == 1)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(true);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);
        }
        else if (worldIndex == 2)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(true);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);

        }
        else if (worldIndex == 3)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(true);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(false);
        }
        else if (worldIndex == 4)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(true);
            worldObject[5].SetActive(false);
        }
        else if (worldIndex == 5)
        {
            worldObject[0].SetActive(false);
            worldObject[1].SetActive(false);
            worldObject[2].SetActive(false);
            worldObject[3].SetActive(false);
            worldObject[4].SetActive(false);
            worldObject[5].SetActive(true);
        }
    }
}
