/*
 * Runs the game from text commands. Start is called first: it resets the engine, the device
 * settings and the game's static state, registers the scenes, hooks WatchRoom to run before each
 * update, loads Start and runs one frame. After that, each Execute call parses one command and
 * turns it into InputState pointer changes, key presses, orientation changes, GUI presses or
 * printed output, advancing simulated frames through Engine. An object named in a command is found
 * among the active objects by Find and turned into screen pixels by ScreenPoint through the camera
 * that draws it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Unity's part for the game: registers and builds the scenes, runs the frame loop on simulated
/// time and turns typed commands into pointer, key and editor-button input. Tests drive the same
/// class in process.
/// </summary>
public class GameHost
{
    /// <summary>
    /// This text is printed for "help" and after any unknown command.
    /// </summary>
    public const string Help = @"commands:
  tap NAME              press and release on an object (name or path among the active objects)
  down NAME|X Y         press;  move NAME|X Y  move the pressed finger;  up  release
  drag NAME to NAME|X Y press, move over frames, release
  wait SECONDS          run the game for that long (simulated time)
  key escape|home       the back key, or the home key (the app goes to the background and back)
  turn                  turn the phone over (landscape left <-> right)
  gui LABEL             press that editor button (GUILayout) on the next OnGUI
  show [NAME]           the active objects (under NAME) with position, sprite and text
  data                  the saved game data
  quit";

    readonly HostOptions options;
    readonly Action<string> print;
    /// <summary>
    /// Holds the last room that WatchRoom printed; because it starts as null, the first room seen
    /// outside loading is always printed.
    /// </summary>
    SceneNameType? shownRoom;

    /// <summary>
    /// Only the quit command sets this flag, and Start clears it.
    /// </summary>
    public bool Ended => Device.QuitRequested;

    public GameHost(HostOptions options, Action<string> print)
    {
        this.options = options;
        this.print = print;
    }

    /// <summary>Sets the phone up, registers the scenes and prefabs, and loads the first scene.</summary>
    public void Start()
    {
        Engine.Reset();
        Engine.Output = print;
        Device.DataFolder = options.DataFolder;
        Device.Language = options.Language;
        Web.Server = options.MoreGamesServer;
        (Device.ScreenWidth, Device.ScreenHeight) = (options.ScreenWidth, options.ScreenHeight);
        // A notch of N pixels makes the safe area start N pixels in from the left and end N pixels
        // narrower; a notch of 80 on a 1920×1080 screen gives x 80 and width 1840. A notch of zero
        // or less means no safe area at all.
        Device.SafeArea = options.Notch > 0 ? new Rect(options.Notch, 0, options.ScreenWidth - options.Notch, options.ScreenHeight) : (Rect?)null;
        Device.Orientation = ScreenOrientation.LandscapeLeft;
        Device.QuitRequested = false;
        Device.OpenedUrls.Clear();
        System.IO.Directory.CreateDirectory(options.DataFolder);
        // A fixed seed gives every Start the same random sequence.
        UnityEngine.Random.InitState(1);
        ResetGameStatics();
        Scenes.Register(options);
        // Removing the handler before adding it keeps one subscription when Start runs again in
        // the same process; without this, WatchRoom would run once for every earlier Start.
        Engine.BeforeUpdate -= WatchRoom;
        Engine.BeforeUpdate += WatchRoom;
        Engine.LoadScene("Start", false);
        Engine.Frame();
    }

    /// <summary>The game's static state, as a new run of the app starts it (tests start the game many times in one process).</summary>
    static void ResetGameStatics()
    {
        // The flags cover public and non-public statics. GetField returns null when no such field
        // exists, so a renamed field makes the SetValue call that follows throw.
        var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
        typeof(DontDestory).GetField("myLanguage", flags).SetValue(null, null);
        typeof(DontDestory).GetField("iszh", flags).SetValue(null, null);
        DontDestory.isDay = true;
        DontDestory.AllTitleColl.Clear();
        DontDestory.AllFoodTitleColl.Clear();
        typeof(GarteviaAds).GetField("instance", flags).SetValue(null, null);
        typeof(Buy).GetField("_instance", flags).SetValue(null, null);
        typeof(HuaweiStoreModule).GetField("instance", flags).SetValue(null, null);
        // Every MonoSingleton's cached instance (one the last run's teardown made anew would outlive it).
        foreach (var t in typeof(MyGlobal).Assembly.GetTypes())
            if (!t.ContainsGenericParameters && t.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(MonoSingleton<>))
                b.GetField("instance", flags).SetValue(null, null);
        MyAlert.CallBack = null;
        TellingTime.audioClips.Clear();
        typeof(MyPath).GetField("path", flags).SetValue(null, null);
    }

    /// <summary>
    /// The cached MyGlobal is looked up again whenever it compares equal to null, which under
    /// Unity's == includes a destroyed object, so a newly loaded one is found.
    /// </summary>
    MyGlobal global;

    void WatchRoom()
    {
        if (global == null) global = Object.FindObjectOfType<MyGlobal>();
        var g = global;
        // Nothing is printed while the Loading object is active; a room change made during loading
        // is printed once loading ends, if the room still differs.
        var loading = g != null && g.allSceneObj.TryGetValue(SceneNameType.Loading, out var l) && l.activeSelf;
        if (g == null || loading) return;
        if (shownRoom != g.ActiveScene_Enum)
        {
            shownRoom = g.ActiveScene_Enum;
            print("[room] " + shownRoom);
        }
    }

    /// <summary>The room the Main scene shows now, or null outside it.</summary>
    public SceneNameType? Room => Object.FindObjectOfType<MyGlobal>()?.ActiveScene_Enum;

    public void Execute(string line)
    {
        // Split with a count of 2 keeps everything after the first space as one argument, so "drag
        // A to 10 20" gives cmd "drag" and arg "A to 10 20". Only the command word is lowercased.
        var words = line.Trim().Split(' ', 2);
        string cmd = words[0].ToLowerInvariant(), arg = words.Length > 1 ? words[1].Trim() : "";
        print("> " + line.Trim());
        // Only ArgumentException is caught and printed with "! "; exceptions of any other type
        // reach the caller.
        try
        {
            switch (cmd)
            {
                case "help": print(Help); break;
                case "tap": Tap(arg); break;
                case "down": Press(Point(arg)); break;
                case "move": MoveTo(Point(arg), 10); break;
                case "up": Release(); break;
                case "drag":
                    {
                        // For "Towel to 100 200", " to " is found at index 5, so the start is
                        // "Towel" and the target is what comes after the four matched characters:
                        // "100 200".
                        int i = arg.IndexOf(" to ", StringComparison.Ordinal);
                        if (i < 0) throw new ArgumentException("drag NAME to NAME|X Y");
                        // The start point is resolved now, but Drag resolves the target only after
                        // the press frames, so the target can be an object that appears after the
                        // press.
                        Drag(Point(arg.Substring(0, i)), arg.Substring(i + 4).Trim());
                        break;
                    }
                // The invariant culture makes "0.5" parse the same way whatever the machine's
                // locale.
                case "wait": Engine.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "key": Key(arg); break;
                case "turn": Turn(); break;
                // The label waits in PendingGuiButton, and the frame run here gives OnGUI the
                // chance to press it.
                case "gui": Engine.PendingGuiButton = arg; Engine.Frame(); break;
                case "show": Show(arg); break;
                case "data": print(PlayerPrefs.GetString("data", "(nothing saved)")); break;
                // OnApplicationQuit is broadcast before the quit flag is set, and setting that
                // flag makes Ended true.
                case "quit": Engine.Broadcast("OnApplicationQuit"); Device.QuitRequested = true; break;
                default: print("unknown command; " + Help); break;
            }
        }
        catch (ArgumentException e) { print("! " + e.Message); }
    }

    // ------------------------------------------------------------------ input

    public void Tap(string name)
    {
        var p = Point(name);
        Press(p);
        // The press lasts for its own frame and these two before Release runs.
        Engine.Frames(2);
        Release();
    }

    public void Press(Vector2 p)
    {
        InputState.target = p;
        InputState.down = true;
        Engine.Frame();
    }

    public void MoveTo(Vector2 p, int frames)
    {
        Vector2 from = InputState.target;
        // Because i runs from 1 to frames, no step repeats the start and the last step lands
        // exactly on p; from (0,0) to (100,0) over 10 frames, the finger moves 10 pixels per
        // frame.
        for (int i = 1; i <= frames; i++)
        {
            InputState.target = from + (p - from) * ((float)i / frames);
            Engine.Frame();
        }
    }

    public void Release()
    {
        InputState.down = false;
        Engine.Frames(2);
    }

    public void Drag(Vector2 from, string to)
    {
        Press(from);
        // A drag takes 37 frames: 1 for the press, 2 of hold, 30 of movement, 2 of hold and 2
        // after the release.
        Engine.Frames(2);
        MoveTo(Point(to), 30);
        Engine.Frames(2);
        Release();
    }

    void Key(string k)
    {
        switch (k.ToLowerInvariant())
        {
            case "escape": InputState.pendingKeys.Add(KeyCode.Escape); Engine.Frame(); break;
            case "home":
                // The app goes to the background (pause true, focus false) for one frame and then
                // comes back with the opposite pair, so each listener sees both halves in that
                // order.
                Device.InBackground = true;
                Engine.Broadcast("OnApplicationPause", true);
                Engine.Broadcast("OnApplicationFocus", false);
                Engine.Frame();
                Device.InBackground = false;
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Broadcast("OnApplicationFocus", true);
                Engine.Frame();
                break;
            default: throw new ArgumentException("key escape|home");
        }
    }

    void Turn()
    {
        // LandscapeLeft becomes LandscapeRight, and any other orientation, Right included, becomes
        // LandscapeLeft.
        Device.Orientation = Device.Orientation == ScreenOrientation.LandscapeLeft ? ScreenOrientation.LandscapeRight : ScreenOrientation.LandscapeLeft;
        Engine.Frame();
    }

    /// <summary>"X Y" in screen pixels, or the screen point of an active object found by name or path.</summary>
    public Vector2 Point(string arg)
    {
        var parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A pair is taken as coordinates only when there are exactly two parts and both parse; "10
        // abc" is looked up as a name. RemoveEmptyEntries lets several spaces stand between the
        // numbers.
        if (parts.Length == 2 && float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            return new Vector2(x, y);
        var go = Find(arg) ?? throw new ArgumentException("no active object named " + arg);
        return ScreenPoint(go);
    }

    /// <summary>The first active object whose name, or path ending, is this.</summary>
    public static GameObject Find(string nameOrPath)
    {
        GameObject byPath = null;
        foreach (var go in Engine.AllLiveObjects())
        {
            if (!go.activeInHierarchy) continue;
            if (go.name == nameOrPath) return go;
            // An exact name match returns at once, while the first path match is kept as a
            // fallback, and only when the argument contains '/'. The "/" added in front makes
            // "Chara/PiFu" match ".../Chara/PiFu" but not ".../XChara/PiFu".
            if (byPath == null && nameOrPath.Contains('/') && ("/" + Engine.PathOf(go)).EndsWith("/" + nameOrPath)) byPath = go;
        }
        return byPath;
    }

    /// <summary>Where the object is on the screen: a UI rectangle's centre, a collider's centre (one that is on), or its position.</summary>
    public static Vector2 ScreenPoint(GameObject go)
    {
        // A RectTransform under a Canvas is placed by its screen rectangle, so no camera is
        // involved.
        if (go.transform is RectTransform rt && go.GetComponentInParent<Canvas>() != null)
            return UIHits.ScreenRect(rt).center;
        Vector3 world = go.transform.position;
        var c3 = go.GetComponent<Collider>();
        var c2 = go.GetComponent<Collider2D>();
        // A 3D collider is checked before a 2D one. A disabled collider is ignored, and the
        // transform position is used instead.
        if (c3 != null && c3.enabled) world = c3.bounds.center;
        else if (c2 != null && c2.enabled) world = c2.bounds.center;
        var cam = CameraFor(go);
        // With no camera, the world x and y are used directly as the screen point.
        return cam == null ? (Vector2)world : (Vector2)cam.WorldToScreenPoint(world);
    }

    static Camera CameraFor(GameObject go)
    {
        var game = Object.FindObjectOfType<ClinicGameGlobal>();
        // The clinic game's own camera is used for objects under that game, but only when it is
        // not the main camera.
        if (game != null && game.gameCam != null && game.gameCam != Camera.main && go.transform.IsChildOf(game.transform)) return game.gameCam;
        var own = go.transform.root.GetComponentInChildren<Camera>();
        // The root's own camera is chosen only when there is no main camera or its depth is higher
        // than the main camera's.
        return own != null && (Camera.main == null || own.depth > Camera.main.depth) ? own : Camera.main;
    }

    // ------------------------------------------------------------------ show

    void Show(string name)
    {
        var sb = new StringBuilder();
        // With no name, only the active root objects are shown, each with one level of children.
        if (name == "")
        {
            foreach (var go in Engine.AllLiveObjects())
                if (go.transform.parent == null && go.activeInHierarchy) Describe(go, 0, sb, 1);
        }
        else
        {
            var go = Find(name) ?? throw new ArgumentException("no active object named " + name);
            Describe(go, 0, sb, 99);
        }
        print(sb.ToString().TrimEnd());
    }

    static void Describe(GameObject go, int depth, StringBuilder sb, int maxDepth)
    {
        // An inactive object is skipped together with everything under it.
        if (!go.activeInHierarchy) return;
        sb.Append(new string(' ', depth * 2)).Append(go.name);
        var p = go.transform.position;
        // The "0.##" format drops trailing zeros, so 1.50 is written as "1.5" and 2.00 as "2".
        sb.Append(FormattableString.Invariant($" @({p.x:0.##}, {p.y:0.##}, {p.z:0.##})"));
        var sr = go.GetComponent<SpriteRenderer>();
        if (sr != null && sr.sprite != null) sb.Append(" sprite=").Append(sr.sprite.name);
        // Alpha is shown only when the sprite is partly transparent.
        if (sr != null && sr.color.a < 1) sb.Append(FormattableString.Invariant($" alpha={sr.color.a:0.##}"));
        var img = go.GetComponent<Image>();
        if (img != null && img.sprite != null) sb.Append(" image=").Append(img.sprite.name);
        var txt = go.GetComponent<Text>();
        if (txt != null && txt.text != "") sb.Append(" text=\"").Append(txt.text).Append('"');
        var tmp = go.GetComponent<TMPro.TMP_Text>();
        if (tmp != null && !string.IsNullOrEmpty(tmp.text)) sb.Append(" text=\"").Append(tmp.text).Append('"');
        sb.AppendLine();
        // Children are described only while the depth is below maxDepth; 99 in effect shows the
        // whole subtree.
        if (depth >= maxDepth) return;
        foreach (Transform c in go.transform) Describe(c.gameObject, depth + 1, sb, maxDepth);
    }
}
