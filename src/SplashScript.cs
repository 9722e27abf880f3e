/*
 * Fills a percentage label by 0.004 per fixed step, shown as the counter over 0.9, and loads
 * MainMenu once the counter passes 0.9; example: a counter of 0.45 shows 50%.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScript : MonoBehaviour
{
    [SerializeField] private Text dotOne;
    private bool isMenuLoad;
    private float amount=0f;

    void Start()
    {
        isMenuLoad = false;
    }

    void FixedUpdate()
    {
        amount += 0.004f;
        float barAmount = Mathf.Clamp01(amount / 0.9f);
        dotOne.text = (barAmount * 100).ToString("####") + "%";
        if (amount > 0.9 && !isMenuLoad)
        {
            isMenuLoad = true;
            SceneManager.LoadScene("MainMenu");
        }
    }
}
