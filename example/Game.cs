// The start: a console program that does the engine's part and no more. It runs as an Android
// player of the channel given, loads "Main menu", and turns typed lines into the player's taps,
// pointer and keys; the scenes' objects come from Scenes.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The saved settings, kept between runs in the folder the game is started from.</summary>
    const string SavedSettings = "PlayerPrefs.txt";

    /// <summary>
    /// The first argument names the channel, "OTHER" when none is given. Exit runs before Save, so
    /// values that scripts write to PlayerPrefs while being destroyed still reach the file.
    /// </summary>
    public static void Main(string[] args)
    {
        PlayerPrefs.Load(SavedSettings);
        var game = new Game(args.Length > 0 ? args[0] : "OTHER");
        string line;
        // The quit flag is checked before each read, so a line that makes the game quit ends the
        // loop without waiting for more input. End of input ends it too.
        while (!game.quit && (line = Console.ReadLine()) != null)
        {
            game.Type(line);
        }
        game.Exit();
        PlayerPrefs.Save(SavedSettings);
    }
}

public class Game
{
    public bool quit;

    public Game(string channel)
    {
        // The platform is set and the channel stored before the first load. Touching
        // Scenes.channel runs Scenes' static constructor, which fills the build list and hooks the
        // sceneLoaded handler that LoadScene(0) relies on. The frame after the load runs the menu
        // scripts' Start methods.
        Application.platform = RuntimePlatform.Android;
        Application.quitting += () => quit = true;
        Scenes.channel = channel;
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    /// <summary>One typed line: tap, mouse, key, wait, pause, resume or look.</summary>
    public void Type(string line)
    {
        // Empty entries are dropped, so a blank line gives no words, FirstOrDefault yields null,
        // and nothing happens.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            // A command with too few words, or a key name that KeyCode lacks, falls through to
            // default and prints the usage line.
            case "tap" when words.Length > 2:
                Tap(words[1], words[2], words.Length > 3 ? words[3] : null);
                Host.Frame();
                break;
            case "mouse" when words.Length > 2:
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "key" when words.Length > 1 && Enum.TryParse(words[1], out KeyCode key):
                // The key stays down only for the next frame, since Frame clears the pressed keys
                // at its end.
                Host.Press(key);
                Host.Frame();
                break;
            case "wait" when words.Length > 1:
                // Seconds become whole frames: wait 1 gives 1 / 0.02 = 50 frames, and wait 0.1
                // gives 5. The loop stops early once the game quits.
                for (int i = (int)Math.Round(Number(words[1]) / Time.deltaTime); i > 0 && !quit; i--)
                {
                    Host.Frame();
                }
                break;
            case "pause":
            case "resume":
                // Pause and resume only deliver OnApplicationPause, with true or false, to live
                // scripts. No frame runs.
                Host.Broadcast("OnApplicationPause", words[0] == "pause");
                break;
            case "look":
                Console.WriteLine(SceneManager.GetActiveScene().name);
                // With a name, only that active object is shown, and nothing if none matches.
                // Otherwise every active root is shown, kept ones included.
                var tops = words.Length > 1 ? new[] { GameObject.Find(words[1]) } : Host.Roots().Where(g => g.activeSelf);
                foreach (var top in tops.Where(g => g != null))
                {
                    Look(top, 1);
                }
                break;
            default:
                Console.WriteLine("tap OBJECT METHOD [ARG] | mouse X Y | key Escape | wait SECONDS | pause | resume | look [OBJECT]");
                break;
        }
    }

    /// <summary>The app closes: every object is destroyed, as when the player quits.</summary>
    public void Exit()
    {
        foreach (var go in Host.Roots())
        {
            UnityEngine.Object.DestroyImmediate(go);
        }
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    // A button or touch: the argument is read as the method's parameter wants it.
    static void Tap(string name, string method, string text)
    {
        var target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("no active object named " + name);
            return;
        }
        object value = text;
        var parameter = target.GetComponentsInChildren<MonoBehaviour>().Where(b => b.gameObject == target)
            .SelectMany(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.Name == method && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
        if (text != null && parameter == typeof(GameObject))
        {
            value = GameObject.Find(text);
        }
        else if (text != null && (parameter == typeof(int) || parameter == typeof(float) || parameter == typeof(bool)))
        {
            value = Convert.ChangeType(text, parameter, CultureInfo.InvariantCulture);
        }
        target.SendMessage(method, value);
    }

    /// <summary>
    /// Each line is indented two spaces per depth and shows the world position, then only what
    /// applies. That can be a z angle not near 0 or 360, enabled text, an image's fill and sprite,
    /// the x of the line's second point as its length, or a body that is kinematic or moving. Only
    /// active children are visited.
    /// </summary>
    static void Look(GameObject go, int depth)
    {
        string line = new string(' ', 2 * depth) + go.name + " " + go.transform.position;
        float angle = go.transform.rotation.eulerAngles.z;
        if (Math.Abs(angle) > 0.01f && Math.Abs(angle - 360) > 0.01f)
        {
            line += " angle " + angle.ToString("0.#", CultureInfo.InvariantCulture);
        }
        var text = go.GetComponent<Text>();
        if (text != null && text.enabled)
        {
            line += " \"" + text.text + "\"";
        }
        var image = go.GetComponent<Image>();
        if (image != null)
        {
            line += " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + (image.sprite != null ? " " + image.sprite.name : "");
        }
        var aimingLine = go.GetComponent<LineRenderer>();
        if (aimingLine != null)
        {
            line += " length " + aimingLine.GetPosition(1).x.ToString("0.#", CultureInfo.InvariantCulture);
        }
        var body = go.GetComponent<Rigidbody2D>();
        if (body != null && (body.isKinematic || body.velocity.magnitude > 0))
        {
            line += body.isKinematic ? " kinematic" : " moving " + body.velocity;
        }
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            if (go.transform.GetChild(i).gameObject.activeSelf)
            {
                Look(go.transform.GetChild(i).gameObject, depth + 1);
            }
        }
    }
}
