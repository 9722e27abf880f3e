/*
 * Drives the game from a text console. Main switches number formatting to the invariant culture,
 * loads the first scene through Start, then passes each input line to Run until input ends, quit
 * is typed or the engine sets HasQuit. Run dispatches on the first word: wait runs frames, while
 * tap, back, the pointer words and the contact words each inject one event and, when it goes
 * through, run one frame so its effects play out. Tap finds a handler by reflection over the
 * active scripts, Find and WaitingBall pick objects by name or by the Player tag, and Show prints
 * the state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part on a phone. Loads the splash screen, then reads commands from
/// standard input, one a line, and turns them into game time, taps, keys and physics contacts.
/// </summary>
public static class Program
{
    public const string Help =
        "commands:\n" +
        "  wait SECONDS          let game time run\n" +
        "  tap [SCRIPT.]METHOD [ARG]  tap a button: a public method of a script in the scene\n" +
        "  back                  press Back (Escape)\n" +
        "  press X Y | drag X Y | release X Y   the pointer on the waiting ball, in screen pixels (1080 x 1920)\n" +
        "  trigger A B | hit A B | leave A B    a physics contact: trigger enter, collision enter, collision exit\n" +
        "  show                  the scene, its active objects and the saved prefs\n" +
        "  help | quit";

    public static void Main()
    {
        // Both the current thread and new threads get the invariant culture, so "wait 1.5" parses
        // and Show prints "0.50" with a dot on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            // Echoes piped commands so the transcript shows each one before its output; typed
            // commands are already on screen.
            if (Console.IsInputRedirected && line.Trim() != "") Engine.Print("> " + line.Trim());
            if (!Run(line)) break;
        }
    }

    /// <summary>Registers the scenes and loads the first, as the player does at launch.</summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.LoadFirstScene("Splash");
    }

    /// <summary>Runs one command; false when it ends the program.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0].ToLowerInvariant())
        {
            // When a guard fails, as for "wait -1" or "wait x", matching falls through to the
            // default case and prints the unknown-command message.
            case "wait" when words.Length == 2 && float.TryParse(words[1], out float seconds) && seconds >= 0:
                Engine.Run(seconds);
                break;
            case "tap" when words.Length is 2 or 3:
                Tap(words[1], words.Length == 3 ? words[2] : null);
                break;
            case "back" when words.Length == 1:
                // The key counts as held only during the next frame, because EndFrame clears the
                // held keys, so the frame has to follow here.
                Engine.PressKey(KeyCode.Escape);
                Engine.Frame();
                break;
            // The guard applies to all three words; X and Y are screen pixels that Engine.Pointer
            // stores before it runs the frame.
            case "press" or "drag" or "release" when words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y):
                GameObject ball = WaitingBall();
                if (ball == null) Engine.Print("no ball is waiting");
                else Engine.Pointer(ball, words[0] == "press" ? "OnMouseDown" : words[0] == "drag" ? "OnMouseDrag" : "OnMouseUp", x, y);
                break;
            case "trigger" or "hit" or "leave" when words.Length == 3:
                Contact(words[0], words[1], words[2]);
                break;
            case "show" when words.Length == 1:
                Show();
                break;
            case "help":
                Engine.Print(Help);
                break;
            case "quit" when words.Length == 1:
                return false;
            default:
                Engine.Print("unknown command: " + line.Trim() + " (help lists the commands)");
                break;
        }
        // A handler may have made the game quit; returning false then also ends Main's loop.
        return !Engine.HasQuit;
    }

    /// <summary>Calls a public method that a game script declares, as a UI button's click does.</summary>
    static void Tap(string name, string argument)
    {
        string[] parts = name.Split('.');
        // "GameController.Play" gives script GameController and method Play; "Play" leaves script
        // null, which matches any script; "a.b.c" has three parts, so script is null and method is
        // c.
        string script = parts.Length == 2 ? parts[0] : null, method = parts[parts.Length - 1];
        // Takes the first match over active objects in creation order: a script whose type has a
        // public instance method of that name, declared in GameController's assembly, with no
        // parameter, or with one when an argument was given.
        var found = Engine.Objects.Where(o => o.activeSelf)
            .SelectMany(o => o.GetComponents<MonoBehaviour>())
            .Where(c => script == null || c.GetType().Name == script)
            .Select(c => (c, m: c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance)))
            .FirstOrDefault(p => p.m != null && p.m.DeclaringType.Assembly == typeof(GameController).Assembly
                && p.m.GetParameters().Length == (argument == null ? 0 : 1));
        if (found.m == null)
        {
            Engine.Print("no button " + name + (argument == null ? "" : " taking " + argument) + " in this scene");
            return;
        }
        object[] args = null;
        if (argument != null)
        {
            try
            {
                // Converts the text to the parameter's type, so "3" becomes the int 3 for a method
                // that takes an int; only a FormatException gets the message below.
                args = new[] { Convert.ChangeType(argument, found.m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            }
            catch (FormatException)
            {
                Engine.Print(name + " does not take " + argument);
                return;
            }
        }
        try
        {
            found.m.Invoke(found.c, args);
        }
        catch (TargetInvocationException e)
        {
            Engine.Report(e.InnerException, found.c.GetType().Name + "." + method);
        }
        // A LoadScene in the handler only sets a pending scene, which the end of this frame loads.
        Engine.Frame();
    }

    /// <summary>Both sides get their message, as Unity's physics gives it.</summary>
    static void Contact(string kind, string first, string second)
    {
        GameObject a = Find(first), b = Find(second);
        if (a == null || b == null) return;
        if (kind == "trigger")
        {
            // Each side receives the other's Collider, so both objects must carry one.
            if (a.GetComponent<Collider>() == null || b.GetComponent<Collider>() == null)
            {
                Engine.Print("a trigger needs a collider on both objects");
                return;
            }
            Engine.SendMessage(a, "OnTriggerEnter", b.GetComponent<Collider>());
            Engine.SendMessage(b, "OnTriggerEnter", a.GetComponent<Collider>());
        }
        else
        {
            string message = kind == "hit" ? "OnCollisionEnter" : "OnCollisionExit";
            // Each side gets a Collision naming the other object; leave sends OnCollisionExit
            // instead of OnCollisionEnter.
            Engine.SendMessage(a, message, new Collision(b));
            Engine.SendMessage(b, message, new Collision(a));
        }
        Engine.Frame();
    }

    /// <summary>
    /// The active object of that name, or of that name with "(Clone)"; of several, the last made
    /// that is not the waiting ball, so that "Ball" is the ball last thrown.
    /// </summary>
    static GameObject Find(string name)
    {
        var found = Engine.Objects.Where(o => o.activeSelf && (o.name == name || o.name == name + "(Clone)")).ToList();
        // With several matches the waiting ball is dropped: after one throw, Find("Ball") sees the
        // thrown and the waiting Ball(Clone) and returns the thrown one; a single match is kept
        // even if it is the waiting ball.
        if (found.Count > 1) found.Remove(WaitingBall());
        if (found.Count == 0) Engine.Print("no " + name + " in this scene");
        return found.LastOrDefault();
    }

    /// <summary>The ball last spawned, which waits to be thrown.</summary>
    static GameObject WaitingBall() => Engine.Objects.LastOrDefault(o => o.activeSelf && o.CompareTag("Player"));

    static void Show()
    {
        // The skybox part appears only once a scene has set RenderSettings.skybox; the rotation is
        // the material's _Rotation value.
        Engine.Print("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", time " + Time.time.ToString("0.00") + ", time scale " + Time.timeScale
            + (RenderSettings.skybox != null ? ", skybox turned " + RenderSettings.skybox.GetFloat("_Rotation").ToString("0.0") + " degrees" : ""));
        foreach (GameObject go in Engine.Objects.Where(o => o.activeSelf))
        {
            string line = "  " + go.name;
            if (go.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
            if (go.GetComponent<TextMesh>() is TextMesh mesh) line += " \"" + mesh.text + "\"";
            // An Animator is listed once something has played a state, marked off when the
            // component is disabled.
            if (go.GetComponent<Animator>() is Animator animator && animator.state != "") line += " [" + animator.state + (animator.enabled ? "]" : ", off]");
            if (go.GetComponent<Renderer>() is Renderer renderer && renderer.sharedMaterial != null) line += " material " + renderer.sharedMaterial.name + " " + renderer.sharedMaterial.color;
            if (go.GetComponent<AudioSource>() is AudioSource source && source.mute) line += " (muted)";
            if (go.GetComponent<Rigidbody>() is Rigidbody body) line += " at " + go.transform.position + " velocity " + body.velocity;
            Engine.Print(line);
        }
        // Sorted by key so the listing comes out in the same order every time.
        Engine.Print("  prefs: " + string.Join(", ", Engine.SavedPrefs.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
    }
}
