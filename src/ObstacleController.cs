/*
 * Periodically launches a random obstacle prefab from this object's position at a fixed velocity,
 * only while GamePlayController allows it, and removes each one 1.5 s later.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour
{

    [SerializeField]
    private GameObject[] obstalce;
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("CreateObstacle", Random.Range(1f, 1.5f), Random.Range(1f, 1.5f));
    }

    void CreateObstacle()
    {
        if (GamePlayController.instance.isObstacleGenerate)
        {
            // The integer Range excludes 3, so indexes run 0 to 2.
            int randomIndex = Random.Range(0, 3);
            GameObject obstacle = Instantiate(obstalce[randomIndex], transform.position, Quaternion.identity);
            obstacle.GetComponent<Rigidbody>().velocity = new Vector3(10, 30, 0);
            Destroy(obstacle, 1.5f);
        }
    }
}
