/*
 * Counts Player-tagged colliders entering this trigger and, at the third, sixth and ninth, plays a
 * praise sound and spawns the matching floating text from GamePlayController for one second. The
 * count sits on a static instance so NextMission can reset it to 0 for each level; counts between
 * or beyond these marks do nothing.
 */
using UnityEngine;

public class HoopController : MonoBehaviour
{
    public static HoopController instance;

    public int ballCount;

    void Awake()
    {
        instance = this;
    }

    void OnTriggerEnter(Collider target)
    {
        if (target.CompareTag("Player"))
        {
            ballCount++;
            if (ballCount == 3)
            {
                SoundController.instance.perfect.Play();
                GameObject floatingText = Instantiate(GamePlayController.instance.flotingText[0], gameObject.transform.position, Quaternion.identity);
                Destroy(floatingText, 1f);
            }
            if (ballCount == 6)
            {
                SoundController.instance.excellent.Play();
                GameObject floatingText = Instantiate(GamePlayController.instance.flotingText[1], gameObject.transform.position, Quaternion.identity);
                Destroy(floatingText, 1f);
            }
            if (ballCount == 9)
            {
                SoundController.instance.awesome.Play();
                GameObject floatingText = Instantiate(GamePlayController.instance.flotingText[2], gameObject.transform.position, Quaternion.identity);
                Destroy(floatingText, 1f);
            }
        }
    }
}
