// Stand-in for the Unity engine: the value types and static services the game's scripts call
// (Vector3, Quaternion, Color, Mathf, Random, Time, Input, Debug, Application, PlayerPrefs,
// RenderSettings, and the Android Java bridge). Output goes through Engine.Print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        /// <summary>Degrees about z, then x, then y, as Unity applies Euler angles.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(y, 0f, 1f, 0f) * Axis(x, 1f, 0f, 0f) * Axis(z, 0f, 0f, 1f);

        private static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            float half = degrees * Mathf.Deg2Rad / 2f, s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() => $"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public static float Clamp01(float value) => value < 0f ? 0f : value > 1f ? 1f : value;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>Integer range: max is excluded.</summary>
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;

        /// <summary>Float range: both ends included.</summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float time => (float)Engine.time;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.pointer;
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at false here; Unity reports true when running inside its editor.
        /// </summary>
        public static bool isEditor => false;
        public static int loadedLevel => Engine.sceneNames.IndexOf(Engine.activeScene);
        public static string loadedLevelName => Engine.activeScene;
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void OpenURL(string url) => Engine.Print("url: " + url);

        public static void Quit()
        {
            Engine.Print("quit");
            Engine.HasQuit = true;
        }
    }

    /// <summary>
    /// Kept in a text file, one "key=value" a line, written on every change. The file is
    /// PLAYERPREFS_FILE when that environment variable is set, else playerprefs.txt in the user's
    /// local application data.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints are held here; Unity's PlayerPrefs also stores floats and strings.
        /// </summary>
        private static Dictionary<string, int> values;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string path && path != ""
            ? path
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "basketball", "playerprefs.txt");

        internal static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        internal static void Reload() => values = null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        /// <summary>
        /// Each SetInt writes the file at once, whereas Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    /// <summary>The Android Java bridge: a static call is printed instead of reaching Java.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className) => this.className = className;

        /// <summary>No Java reference is held here, so there is nothing to release.</summary>
        public void Dispose() { }

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject =>
            (T)new AndroidJavaObject(className + "." + fieldName);

        public void CallStatic(string methodName, params object[] args) =>
            Engine.Print("java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }
}
