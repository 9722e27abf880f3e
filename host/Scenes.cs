/*
 * Builds every scene from code. Register gives the engine one builder per scene name in build
 * order: Splash, MainMenu, Loading, then a play scene for each world and mode. A builder makes
 * objects through Add, which attaches a component, sets the given fields by reflection and lets
 * Fill give every still-null inspector field a placeholder. Engine.Load runs a builder before
 * waking anything, so each script's Awake and OnEnable find all its fields filled. Prefab makes
 * template objects that stay out of the scene and serve only to be cloned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the 21 scenes in build order and builds each with the objects its scripts need. There
/// are no scene files and no art: an inspector field that is not set here gets a blank placeholder
/// object named after the field.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Joined into scene names such as WorldTwoSudden, so they must match the names that the game's
    /// scripts pass to LoadScene.
    /// </summary>
    public static readonly string[] Worlds = { "One", "Two", "Three", "Four", "Five", "Six" };
    public static readonly string[] Modes = { "Challange", "Sudden", "Time" };

    /// <summary>Entries of the inspector arrays, as many as the scripts index.</summary>
    static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int>
    {
        ["soundButtonMenu"] = 2, ["musicButtonMenu"] = 2, ["worldObject"] = 6, ["ballMaterial"] = 9,
        ["worldTwoButttons"] = 3, ["worldThreeButttons"] = 3, ["worldFourButttons"] = 3,
        ["worldFiveButttons"] = 3, ["worldSixButttons"] = 3,
    };

    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("Loading", Loading);
        // Registered after the three menu scenes, so the build index is 3 + 3 * world + mode:
        // WorldOneChallange is 3 and WorldTwoSudden is 3 + 3 + 1 = 7. Each lambda captures its own
        // foreach variable, so each builder keeps its own mode.
        foreach (string world in Worlds)
            foreach (string mode in Modes)
                Engine.RegisterScene("World" + world + mode, () => Play(mode));
    }

    static void Splash()
    {
        Add<GameController>("GameController");
        var sound = Add<SoundController>("SoundController");
        // In Unity the sources sit under the SoundController's object and live on with it.
        foreach (FieldInfo f in typeof(SoundController).GetFields())
            if (f.GetValue(sound) is AudioSource source) UnityEngine.Object.DontDestroyOnLoad(source);
        Add<SplashScript>("SplashScript");
        Add<BannerAdScript>("BannerAd");
    }

    static void MainMenu()
    {
        // One hidden panel object, handed to both MenuController and ShopController, so both show
        // and hide the same panel.
        var confirmPurchasePanel = new GameObject("confirmPurchasePanel");
        confirmPurchasePanel.SetActive(false);
        Add<MenuController>("MenuController", ("confirmPurchasePanel", confirmPurchasePanel));
        Add<WorldSelectController>("WorldSelectController");
        // These placeholders start active; every other placeholder object of this controller
        // starts hidden.
        Add<WorldShopController>("WorldShopController", Shown("worldTwoButton", "worldThreeButton", "worldFourButton",
            "worldFiveButton", "worldSixButton", "worldTwoLock", "worldThreeLock", "worldFourLock", "worldFiveLock",
            "worldSixLock", "erroeMsg"));
        var balls = new BallShopController[9];
        for (int i = 0; i < balls.Length; i++)
        {
            // Ball i costs 100 * i, so Ball3 costs 300; setting the fields after Add is in time
            // because the scene's scripts wake only after the builder returns.
            balls[i] = Add<BallShopController>("Ball" + i);
            balls[i].BallNumber = i;
            balls[i].BallPrice = 100 * i;
        }
        Add<ShopController>("ShopController", ("confirmPurchasePanel", confirmPurchasePanel), ("balls", balls));
        Add<InterstitialAdForPlay>("InterstitialAd");
        Skybox();
    }

    static void Loading()
    {
        Add<LoadingController>("LoadingController");
        Add<InterstitialAdForLoading>("InterstitialAd");
    }

    static void Play(string mode)
    {
        // Tagged so Camera.main finds it; placed at (0, 1, -10), the camera maps screen pixel
        // (540, 960) to world x 0, y 1 and (640, 960) to x 1, y 1.
        var camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 1f, -10f);

        var cameraAnimation = Add<Animator>("cameraAnimation").gameObject;
        var animatedObject = new GameObject[5];
        for (int i = 0; i < animatedObject.Length; i++)
            animatedObject[i] = Add<Renderer>("animatedObject" + i, ("sharedMaterial", new Material("light" + i))).gameObject;
        var flotingText = new[] { Prefab("Perfect"), Prefab("Excellent"), Prefab("Awesome") };
        Add<GamePlayController>("GamePlayController", ("cameraAnimation", cameraAnimation), ("animatedObject", animatedObject),
            ("flotingText", flotingText), ("plusOneFloatigText", Prefab("plusOneFloatigText")),
            ("obstacleParticle", Prefab("obstacleParticle")));
        if (mode != "Sudden")
        {
            var timerText = Add<TextMesh>("timerText");
            timerText.gameObject.AddComponent<Animator>();
            Add<TimeController>("TimeController", ("timerText", timerText));
        }

        // The ball is built as a live object, filled, and only then taken out by MakePrefab; its
        // clones keep the Player tag, which the host's WaitingBall looks for.
        var ball = new GameObject("Ball") { tag = "Player" };
        ball.transform.position = new Vector3(0f, 1f, 0f);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Renderer>();
        ball.AddComponent<Animator>();
        ball.AddComponent<ConstantForce>();
        ball.AddComponent<Collider>();
        Fill(ball.AddComponent<PlayerController>());
        Add<SpwanController>("SpwanController", ("Player", Engine.MakePrefab(ball)));

        // Add reuses the last object named Hoop, so the HoopController and the Collider share one
        // object tagged ScoreCounter.
        Add<HoopController>("Hoop").tag = "ScoreCounter";
        Add<Collider>("Hoop").tag = "ScoreCounter";
        Add<Collider>("BallDestroyer").tag = "BallDestroyer";
        Add<Collider>("Surface").tag = "Surface";
        if (mode == "Challange")
        {
            var obstacles = new GameObject[3];
            for (int i = 0; i < obstacles.Length; i++)
            {
                // Components added to a prefab are not woken, since Engine.Added skips prefab
                // objects.
                obstacles[i] = Prefab("Obstacle" + i);
                obstacles[i].tag = "Obstacle";
                obstacles[i].AddComponent<Rigidbody>();
                obstacles[i].AddComponent<Collider>();
            }
            // Field names given here must match the declared names exactly: Field returns null for
            // any other name, and SetValue on that null throws.
            Add<ObstacleController>("ObstacleSpawner", ("obstalce", obstacles));
        }
        Add<InterstitialAdForNextLevel>("InterstitialAd");
        Skybox();
    }

    static void Skybox()
    {
        RenderSettings.skybox = new Material("Skybox");
        Add<RotateSkybox>("Skybox");
    }

    static (string, object)[] Shown(params string[] names) => names.Select(n => (n, (object)true)).ToArray();

    /// <summary>
    /// Puts the component on an object of that name (a new one, or the last one so named in this
    /// build), sets the given fields, then fills the rest. A field given as true is a placeholder
    /// that starts shown; other placeholder objects start hidden, placeholder components shown.
    /// </summary>
    static T Add<T>(string name, params (string field, object value)[] fields) where T : Component
    {
        // Reuses the latest live object of that name, which may also be one kept from an earlier
        // scene.
        GameObject go = Engine.Objects.LastOrDefault(o => o.name == name) ?? new GameObject(name);
        var component = go.AddComponent<T>();
        var shown = new HashSet<string>();
        foreach (var (field, value) in fields)
        {
            // Only a boxed true marks a placeholder to show; false or any other value is assigned
            // to the field.
            if (value is true) shown.Add(field);
            else Field(typeof(T), field).SetValue(component, value);
        }
        Fill(component, shown);
        return component;
    }

    static GameObject Prefab(string name) => Engine.MakePrefab(new GameObject(name));

    static FieldInfo Field(Type type, string name) =>
        type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

    static void Fill(Component component, HashSet<string> shown = null)
    {
        foreach (FieldInfo f in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            // Picks the inspector fields: public ones without HideInInspector and non-public ones
            // with SerializeField; static fields are never visited.
            bool inspected = f.IsPublic ? f.GetCustomAttribute<HideInInspector>() == null : f.GetCustomAttribute<SerializeField>() != null;
            // A field already set, by Add or by an initializer, is left as it is.
            if (!inspected || f.GetValue(component) != null) continue;
            bool show = shown != null && shown.Contains(f.Name);
            Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (f.FieldType.IsArray)
            {
                // The size comes from arraySizes by field name, else 0: ballMaterial gets nine
                // Materials named ballMaterial0 to ballMaterial8.
                var array = Array.CreateInstance(type, arraySizes.TryGetValue(f.Name, out int size) ? size : 0);
                for (int i = 0; i < array.Length; i++) array.SetValue(Placeholder(type, f.Name + i, show), i);
                f.SetValue(component, array);
            }
            else if (Placeholder(type, f.Name, show) is object value)
            {
                f.SetValue(component, value);
            }
        }
    }

    /// <summary>
    /// Flip sets the start state: a GameObject placeholder is active when flip is true, a component
    /// placeholder's object when it is false; any other type gives null and leaves the field
    /// untouched.
    /// </summary>
    static object Placeholder(Type type, string name, bool flip)
    {
        if (type == typeof(GameObject))
        {
            var go = new GameObject(name);
            go.SetActive(flip);
            return go;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            var go = new GameObject(name);
            go.SetActive(!flip);
            return go.AddComponent(type);
        }
        if (type == typeof(Material)) return new Material(name);
        if (type == typeof(AnimationClip)) return new AnimationClip { name = name, length = 1f };
        return null;
    }
}
