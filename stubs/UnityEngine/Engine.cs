// Stand-in for the Unity engine: the player loop. Not part of Unity's API; the host drives it.
// Scenes are registered by name in build order; a frame runs Start, FixedUpdate (every 0.02 s of
// game time), the pointer message, Update, coroutines and Invoke timers, then delayed destroys and
// a pending scene load. Game time is scaled by Time.timeScale, so 0 stops it, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame is exactly 0.02 s of unscaled time, unlike Unity, where frame length varies,
        /// so at time scale 1 each frame runs exactly one FixedUpdate.
        /// </summary>
        public const float FrameTime = 0.02f;
        private const double Epsilon = 1e-6;

        /// <summary>Where the engine prints what happens: scenes, sounds, ads, URLs, logs, errors.</summary>
        public static TextWriter Output = Console.Out;
        public static bool HasQuit { get; internal set; }

        internal static double time, fixedClock;
        internal static long frame;
        internal static string activeScene = "";
        internal static readonly List<string> sceneNames = new List<string>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(double at, float repeat, MonoBehaviour owner, Action action)> timers =
            new List<(double, float, MonoBehaviour, Action)>();
        private static readonly List<Object> doomed = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static string pendingScene;
        private static bool loading;
        private static (GameObject target, string message)? pointerMessage;
        internal static Vector3 pointer;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>The live objects of the loaded scenes, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToList();
        public static IReadOnlyDictionary<string, int> SavedPrefs => PlayerPrefs.Values;

        public static void Print(string line) => Output.WriteLine(line);

        /// <summary>Clears every object, scene, timer and setting, and rereads PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) Kill(go);
            objects.Clear();
            coroutines.Clear();
            timers.Clear();
            doomed.Clear();
            sceneNames.Clear();
            builders.Clear();
            keys.Clear();
            pendingScene = null;
            pointerMessage = null;
            activeScene = "";
            time = fixedClock = 0;
            frame = 0;
            Time.timeScale = 1f;
            HasQuit = false;
            RenderSettings.skybox = null;
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action build)
        {
            sceneNames.Add(name);
            builders[name] = build;
        }

        /// <summary>Loads a scene at once, as the player does with the first scene.</summary>
        public static void LoadFirstScene(string name) => Load(name);

        /// <summary>Runs frames for the given seconds; game time moves by that times Time.timeScale.</summary>
        public static void Run(float seconds)
        {
            for (long i = 0, n = (long)Math.Round(seconds / FrameTime); i < n && !HasQuit; i++) Frame();
        }

        /// <summary>Holds a key down for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        /// <summary>Moves the pointer and runs a frame in which the target gets the mouse message.</summary>
        public static void Pointer(GameObject target, string message, float x, float y)
        {
            pointer = new Vector3(x, y, 0f);
            pointerMessage = (target, message);
            Frame();
        }

        /// <summary>Takes an object out of the scene, so that it serves only as a prefab to clone.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            objects.Remove(go);
            go.prefab = true;
            return go;
        }

        /// <summary>Sends a Unity message to every script on the object, as physics and input do.</summary>
        public static void SendMessage(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToList())
                if (!script.destroyed) Send(script, message, args);
        }

        public static void Frame()
        {
            frame++;
            double step = FrameTime * Time.timeScale;
            time += step;
            fixedClock += step;
            StartNew();
            while (fixedClock >= FrameTime - Epsilon)
            {
                fixedClock -= FrameTime;
                Broadcast("FixedUpdate");
            }
            if (pointerMessage is var (target, message) && target)
                SendMessage(target, message);
            pointerMessage = null;
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (frame > c.afterFrame && time >= c.at - Epsilon && coroutines.Contains(c)) Step(c);
            foreach (var t in timers.ToList())
            {
                if (time < t.at - Epsilon) continue;
                timers.Remove(t);
                if (t.owner is null || t.owner)
                {
                    if (t.repeat > 0f) timers.Add((t.at + t.repeat, t.repeat, t.owner, t.action));
                    t.action();
                }
            }
            EndFrame();
        }

        internal static void Add(GameObject go) => objects.Add(go);

        internal static void Added(Component component)
        {
            if (!loading && component.gameObject.active && !component.gameObject.prefab) Wake(component);
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (go.prefab || loading) return;
            // Deactivating ends the object's coroutines, as in Unity, but sends no OnDisable,
            // which Unity does send.
            if (go.active)
                foreach (Component c in go.components.ToList()) Wake(c);
            else
                coroutines.RemoveAll(c => c.owner.gameObject == go);
        }

        private static void Wake(Component component)
        {
            if (!(component is MonoBehaviour script) || script.destroyed) return;
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
            if (!script.destroyed && !doomed.Contains(script.gameObject)) Send(script, "OnEnable");
        }

        private static void StartNew()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Scripts().Where(s => s.awoken && !s.started).ToList()).Count > 0)
                foreach (MonoBehaviour script in fresh)
                {
                    script.started = true;
                    Send(script, "Start");
                }
        }

        private static IEnumerable<MonoBehaviour> Scripts() =>
            objects.Where(o => o.active && !o.destroyed && !doomed.Contains(o))
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(s => s.enabled && !s.destroyed).ToList();

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Scripts())
                if (script.started && !script.destroyed && script.gameObject.active) Send(script, message);
        }

        private static bool Send(MonoBehaviour script, string message, params object[] args)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, message)] = method;
            }
            if (method == null) return false;
            try
            {
                method.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, type.Name + "." + message);
            }
            return true;
        }

        /// <summary>Prints an exception from a script and goes on, as Unity's player does.</summary>
        public static void Report(Exception e, string where) =>
            Print("error: " + e.GetType().Name + " in " + where + ": " + e.Message);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            bool more = false;
            if (c.owner && c.owner.gameObject.active)
            {
                try
                {
                    more = c.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e, c.owner.GetType().Name + " coroutine");
                }
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.afterFrame = frame;
            c.at = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void Schedule(MonoBehaviour owner, string methodName, float delay, float repeat) =>
            timers.Add((time + delay, repeat, owner, () => Send(owner, methodName)));

        internal static void Destroy(Object obj, float delay)
        {
            if (delay > 0f) timers.Add((time + delay, 0f, null, () => doomed.Add(obj)));
            else doomed.Add(obj);
        }

        private static void EndFrame()
        {
            foreach (Object obj in doomed.ToList()) Kill(obj);
            doomed.Clear();
            keys.Clear();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        private static void Kill(Object obj)
        {
            // No OnDisable or OnDestroy is sent here, unlike Unity, which sends them to the
            // scripts of a destroyed object that had been active.
            if (obj is GameObject go)
            {
                foreach (Component c in go.components) c.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
            coroutines.RemoveAll(c => !c.owner);
        }

        internal static void LoadScene(string name)
        {
            if (builders.ContainsKey(name)) pendingScene = name;
            else Print("error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        private static void Load(string name)
        {
            foreach (GameObject go in objects.ToList())
                if (!go.keep) Kill(go);
            int kept = objects.Count;
            activeScene = name;
            Print("scene: " + name);
            loading = true;
            try
            {
                builders[name]();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.Skip(kept).ToList())
                if (go.active && !go.destroyed)
                    foreach (Component c in go.components.ToList()) Wake(c);
        }

        internal static GameObject Clone(GameObject original, Vector3? position)
        {
            var go = new GameObject(original.name + "(Clone)") { tag = original.tag, active = original.active };
            go.transform.position = position ?? original.transform.position;
            go.transform.eulerAngles = original.transform.eulerAngles;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance)
            {
                [original] = go,
                [original.transform] = go.transform
            };
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component copy = c.Copy();
                if (copy is MonoBehaviour script) script.awoken = script.started = false;
                map[c] = go.Attach(copy);
            }
            // References to the original object and its components point at the copy, as in Unity.
            foreach (Component c in go.components)
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.FieldType.IsValueType && f.GetValue(c) is object value && map.TryGetValue(value, out object mapped))
                            f.SetValue(c, mapped);
            foreach (Component c in go.components.ToList()) Added(c);
            return go;
        }
    }
}
