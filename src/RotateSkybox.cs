using UnityEngine;

public class RotateSkybox : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        // The skybox turns 2 degrees per second of game time. This writes to the shared skybox
        // material, not to a copy.
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * 2);
    }
}
