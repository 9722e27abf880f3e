/*
 * Gives the player prefab the material of the ball chosen in GameController and spawns one copy of
 * it when the scene starts; CreateBall is public, so other code can spawn more copies the same
 * way.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpwanController : MonoBehaviour
{
    //Public and Serialize Variables************************************************************
    public static SpwanController instance;
    [SerializeField]
    private GameObject Player;
    [SerializeField]
    private Material[] ballMaterial;

    //Unity Functions
    private void Awake()
    {
        // Each new instance overwrites the static reference, so it points at the most recently
        // awakened controller.
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        CreateBall();
    }

    //*********Spaw Ball position********
    public void CreateBall()
    {
        // Indices 0 to 8 pick the matching ballMaterial entry, so the array needs at least nine
        // elements; any other index leaves the material unchanged. sharedMaterial is set on the
        // referenced Player object itself, so later Instantiate calls keep the choice.
        if (GameController.instance.GetSelectedBall() == 0)
        {
            Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[0];
        }

        else if (GameController.instance.GetSelectedBall() == 1)
        {
           Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[1];
        }

        else if (GameController.instance.GetSelectedBall() == 2)
        {
            Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[2];
        }

        else if (GameController.instance.GetSelectedBall() == 3)
        {
            Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[3];
        }

        else if (GameController.instance.GetSelectedBall() == 4)
        {
            Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[4];
        }

        else if (GameController.instance.GetSelectedBall() == 5)
        {
            Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[5];
        }

        else if (GameController.instance.GetSelectedBall() == 6)
        {
            Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[6];
        }

        else if (GameController.instance.GetSelectedBall() == 7)
        {
            Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[7];
        }

        else if (GameController.instance.GetSelectedBall() == 8)
        {
            Player.GetComponent<Renderer>().sharedMaterial = ballMaterial[8];
        }

        // The copy is made after the material is set, so it appears with the selected ball's look.
        Instantiate(Player);

    }
}
