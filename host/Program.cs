// The start: builds the game's scene on the stand-ins, runs its frames and reads typed commands,
// one a line, printing what follows each (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Main takes an optional "--data PATH" pair from the arguments, builds the scene with seed 0
    /// and calls Driver.Step once before reading commands. If "--data" is the last argument, the
    /// temp "calvoro-data" folder is used instead.
    /// </summary>
    public static int Main(string[] args)
    {
        // The invariant culture makes every number the host prints, and every conversion it does,
        // look the same on any machine. For example, a float always prints as "0.5" and never as
        // "0,5".
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        int i = Array.IndexOf(args, "--data");
        string data = i >= 0 && i + 1 < args.Length ? args[i + 1] : Path.Combine(Path.GetTempPath(), "calvoro-data");
        Directory.CreateDirectory(data);
        var scene = Scene.Build(data, 0);
        Driver.Step();
        // Counts the entries of Driver.Errors already printed, so each error appears once, after
        // the command during which it arose.
        int errors = 0;
        string line;
        // The loop ends in three ways: the game has set QuitRequested, input runs out (ReadLine
        // returns null), or a "quit" line is read.
        while (!Driver.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped, so a command script can hold
            // comments.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            if (line == "quit")
                break;
            try
            {
                // Empty entries are dropped, so "wait   2" and "wait 2" are the same command. The
                // line is non-empty here, so words[0] always exists.
                Run(scene, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // A failing command prints one "! message" line and the loop goes on. Reflection
                // wraps a called method's exception in TargetInvocationException, so the inner
                // message is shown; only one level is unwrapped.
                Console.WriteLine("! " + (e.InnerException ?? e).Message);
            }
            // Prints only the errors added since the previous command, then moves the counter past
            // them.
            for (; errors < Driver.Errors.Count; errors++)
                Console.WriteLine("EXCEPTION " + Driver.Errors[errors]);
        }
        // Each way of ending (quit, Application.Quit, end of input) runs OnApplicationQuit once.
        Driver.ApplicationQuit();
        if (Driver.QuitRequested)
            Console.WriteLine("application quit");
        // Returns 0 whether or not any EXCEPTION lines were printed.
        return 0;
    }

    /// <summary>
    /// A missing argument, as in "wait" with no number, throws IndexOutOfRangeException, which Main
    /// prints as "! ...". Commands that act on the scene end with a Driver.Step. "get", "show" and
    /// "seed" return without one, so they change no frame.
    /// </summary>
    static void Run(Scene scene, string[] words)
    {
        switch (words[0])
        {
            case "wait":
                // Takes seconds as a float, e.g. "wait 0.5".
                Driver.Run(Parse(words[1]));
                break;
            case "call":
                // The form is "call Type.Method arg...". The words after the target are passed as
                // the method's arguments.
                Call(scene, words[1], words.Skip(2).ToArray());
                Driver.Step();
                break;
            case "down":
                Driver.PointerDown(Named(scene, words[1]));
                Driver.Step();
                break;
            case "up":
                Driver.PointerUp(Named(scene, words[1]));
                Driver.Step();
                break;
            case "enter":
                Driver.PointerEnter(Named(scene, words[1]));
                Driver.Step();
                break;
            case "exit":
                Driver.PointerExit(Named(scene, words[1]));
                Driver.Step();
                break;
            case "mouse":
                Driver.SetMouse(new Vector3(Parse(words[1]), Parse(words[2]), 0));
                Driver.Step();
                break;
            case "key":
                // Key names match KeyCode members in any case, so "key space" gives KeyCode.Space;
                // an unknown name throws.
                Driver.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Driver.Step();
                break;
            case "pause":
                Driver.ApplicationPause(true);
                Driver.Step();
                break;
            case "resume":
                Driver.ApplicationPause(false);
                Driver.Step();
                break;
            case "platform":
                // The action name is checked, ignoring case, against Activity.Actions before any
                // reflection. An unknown name lists the valid ones in the error.
                if (!CalvoRoPlatform.Activity.Actions.Any(a => string.Equals(a, words[1], StringComparison.OrdinalIgnoreCase)))
                    throw new ArgumentException("no platform action " + words[1] + "; they are " + string.Join(", ", CalvoRoPlatform.Activity.Actions));
                Invoke(scene.Platform, words[1], words.Skip(2).ToArray());
                Driver.Step();
                break;
            case "get":
                // Object names may hold spaces: the remaining words are joined with single spaces,
                // so "get Main Camera" finds "Main Camera".
                Console.WriteLine(Describe(Named(scene, string.Join(" ", words.Skip(1)))));
                return;
            case "show":
                Show(scene);
                return;
            case "seed":
                // Reseeds UnityEngine.Random without stepping, so the next command starts from
                // that seed.
                UnityEngine.Random.InitState(int.Parse(words[1]));
                return;
            default:
                Console.WriteLine("! unknown command " + words[0]);
                return;
        }
    }

    /// <summary>
    /// Only a dot works as the decimal mark: "1.5" parses, while "1,5" throws FormatException.
    /// </summary>
    static float Parse(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static GameObject Named(Scene scene, string name)
    {
        // Looks in the scene's own name map first, then asks Driver.FindAny. A null result becomes
        // an ArgumentException, which Main prints.
        var go = scene.Find(name);
        if (go == null)
            throw new ArgumentException("no object " + name);
        return go;
    }

    static void Call(Scene scene, string target, string[] args)
    {
        // A target with no dot leaves parts[1] missing and throws. The type name must match
        // exactly, case included, while the method name below is matched ignoring case.
        var parts = target.Split('.');
        var component = scene.Scripts.FirstOrDefault(c => c.GetType().Name == parts[0]);
        if (component == null)
            throw new ArgumentException("no component " + parts[0]);
        Invoke(component, parts[1], args);
    }

    // Calls the public method of that name whose parameters take the words given.
    static void Invoke(object target, string name, string[] args)
    {
        // The first public instance method with that name and that many parameters is taken. Among
        // overloads of equal length, reflection order decides.
        var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == args.Length);
        if (method == null)
            throw new ArgumentException("no method " + name + " with " + args.Length + " arguments");
        // Each word goes through Convert.ChangeType with the invariant culture, so "3" becomes an
        // int and "true" a bool. Types that are not IConvertible throw.
        var values = method.GetParameters().Select((p, k) => Convert.ChangeType(args[k], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        var result = method.Invoke(target, values);
        // Void methods give null from Invoke, so only methods that return a value print a line.
        if (result != null)
            Console.WriteLine(result);
    }

    static string Describe(GameObject go)
    {
        // UI objects report their anchored position. Other objects report their world position and
        // z rotation.
        var rect = go.transform as RectTransform;
        var text = go.GetComponent<Text>();
        var image = go.GetComponent<Image>();
        var sprite = go.GetComponent<SpriteRenderer>();
        return go.name + ": " + (go.activeInHierarchy ? "active" : "inactive")
            + (rect != null ? " at " + rect.anchoredPosition : " at " + go.transform.position + " turned " + go.transform.eulerAngles.z)
            + (text != null && !string.IsNullOrEmpty(text.text) ? " text \"" + text.text + "\"" : "")
            + (image != null && image.sprite != null ? " sprite " + image.sprite.name : "")
            + (sprite != null && sprite.sprite != null ? " sprite " + sprite.sprite.name : "");
    }

    static void Show(Scene scene)
    {
        var gm = GameManager.Instance;
        // Ended wins over paused. For example, isStart true, isEnd false and isPause true gives
        // "paused", while isStart false and isEnd false gives "home" whatever isPause holds.
        string state = !gm.isStart && !gm.isEnd ? "home" : gm.isEnd ? "ended" : gm.isPause ? "paused" : "started";
        string[] layers = { "main", "game", "skins" };
        // currentLayer indexes the three names, so a value outside 0 to 2 throws.
        Console.WriteLine("layer " + layers[gm.currentLayer] + ", " + state + ", score " + gm.scoreText.text + ", " + gm.levelText.text + ", bomb " + gm.bombText.text);
        // Only non-null caps whose CapsManager reports isCapCollision count as stuck. Every other
        // entry, null ones included, is counted as flying.
        int stuck = gm.capsList.Count(c => c != null && c.GetComponent<CapsManager>().isCapCollision);
        Console.WriteLine("caps flying " + (gm.capsList.Count - stuck) + ", stuck " + stuck + ", bombs " + gm.boomList.Count + ", camera size " + Camera.main.orthographicSize);
        Console.WriteLine("best " + PlayerPrefs.GetInt("bestScore") + ", result " + ActionController.Instance.resultScoreText.text + " " + gm.resultLayerBestScoreText.text);
        // Checks skins 0 to 99 by whether the key "isSkin{i}Unlock" exists, not by its value.
        var unlocked = Enumerable.Range(0, 100).Where(i => PlayerPrefs.HasKey("isSkin" + i + "Unlock"));
        Console.WriteLine("coins " + gm.CAGoldNumText.text + ", skin " + PlayerPrefs.GetInt("usingSkin") + ", unlocked " + string.Join(",", unlocked)
            + ", countdown " + TimeCountManager.Instance.timeCount.text + ", gashapon price " + TimeCountManager.Instance.currentBuySkinPrice);
        var panels = scene.Objects.Values.Where(OnScreen).Select(go => go.name);
        Console.WriteLine("panels on screen: " + string.Join(" ", panels));
        var platform = scene.Platform;
        Console.WriteLine("platform user " + platform.Current + ", open layers " + string.Join(" ", platform.OpenLayers)
            + ", shown " + string.Join(" ", platform.ShownLayers) + ", ads " + string.Join(" ", platform.ShownAds) + ", games " + string.Join(" ", platform.VisitedGames));
        Console.WriteLine("pushes " + (platform.DevicePushOn ? "on" : "off") + ": " + string.Join("; ", platform.Pushes) + ", shares " + string.Join(" ", platform.Shares));
        Console.WriteLine("gui: " + string.Join(" ", Driver.GuiLabels.Select(label => label.Value)));
        Console.WriteLine("banner " + (GoogleMobileAds.Api.AdService.BannerOnScreen ? "on screen" : "off") + ", interstitials shown " + GoogleMobileAds.Api.AdService.InterstitialsShown);
    }

    // A panel that has slid in (anchored x at 0) or a layer that a script switched on.
    static bool OnScreen(GameObject go)
    {
        // Only active RectTransform objects whose direct parent is named "Canvas" can count.
        // Deeper children, such as skins under selectSkinWidget, never do.
        var rect = go.transform as RectTransform;
        if (rect == null || !go.activeInHierarchy || go.transform.parent == null || go.transform.parent.name != "Canvas")
            return false;
        if (Scene.Panels.Contains(go.name))
            return Math.Abs(rect.anchoredPosition.x) < 1;
        // Layers holds the objects the scene starts inactive, so being active here means a script
        // has shown one.
        return Scene.Layers.Contains(go.name);
    }
}
