// Stand-in for the Unity engine: the components and assets the game's scripts use. Physics and
// rendering are not simulated: a Rigidbody keeps its velocity, the camera maps screen to world by a
// fixed rule, and an AudioSource prints the sound it plays unless it is muted.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = new Color(1f, 1f, 1f);

        public Material(string name) => this.name = name;

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.TryGetValue(propertyName, out float value) ? value : 0f;
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>A force applied to a mass of 1 over one physics step, as ForceMode.Force does.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * Engine.FrameTime;
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 relativeForce;
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played; the host shows it.</summary>
        public string state { get; private set; } = "";
        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void Play()
        {
            if (!mute) Engine.Print("sound: " + name);
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    /// <summary>Maps 100 screen pixels to one world unit on a 1080 x 1920 screen centred on the camera.</summary>
    public class Camera : Behaviour
    {
        private const float PixelsPerUnit = 100f, Width = 1080f, Height = 1920f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                    if (go.activeSelf && go.CompareTag("MainCamera") && go.GetComponent<Camera>() is Camera camera) return camera;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) * PixelsPerUnit + Width / 2f,
            (p.y - transform.position.y) * PixelsPerUnit + Height / 2f,
            p.z - transform.position.z);

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            (p.x - Width / 2f) / PixelsPerUnit + transform.position.x,
            (p.y - Height / 2f) / PixelsPerUnit + transform.position.y,
            p.z + transform.position.z);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() =>
            new Scene { name = Engine.activeScene };

        /// <summary>The scene replaces the current one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);

        public static void LoadScene(int sceneBuildIndex) =>
            Engine.LoadScene(sceneBuildIndex >= 0 && sceneBuildIndex < Engine.sceneNames.Count ? Engine.sceneNames[sceneBuildIndex] : "#" + sceneBuildIndex);
    }
}
