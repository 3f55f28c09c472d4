using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

// The start of the game, standing in for the Unity player: loads the title scene, then reads
// commands from standard input, one a line, each running at least one frame.
//   click PATH | tap PATH | drag PATH PATH | key NAME | pinch PIXELS | swipe DX DY | wait SECONDS
//   | show [PATH] | quit
// PATH is "/"-separated from a scene root; quote it ("...") when it holds spaces.
// Options: --prefs FILE keeps the saved progress (PlayerPrefs) in FILE; --debug builds the title
// scene as a debug build's (VerifyManager._debug set).
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = null;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--prefs")
                prefs = args[i + 1];
        HostRun.Start(prefs, Array.IndexOf(args, "--debug") >= 0);
        string line;
        while (!Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            if (!Commands.Execute(line, Console.Out))
                break;
        }
        Console.Out.Flush();
        return 0;
    }
}

public static class HostRun
{
    // Fresh engine, scenes registered, title scene loaded and one frame run.
    public static void Start(string prefsPath, bool debug = false)
    {
        Engine.Reset();
        if (prefsPath != null)
            PlayerPrefs.FilePath = prefsPath;
        LobbyScenes.DebugBuild = debug;
        Commands.FloatsShown = 0;
        Setup.RegisterAll();
        Engine.LoadScene("Title");
        Engine.Frame();
    }
}

public static class Commands
{
    // Runs one command line; returns false when the program should end (quit, or the game quit).
    public static bool Execute(string line, TextWriter output)
    {
        string text = line.Trim();
        if (text.Length == 0 || text.StartsWith("#"))
            return !Engine.QuitRequested;
        output.WriteLine("> " + text);
        int space = text.IndexOfAny(new[] { ' ', '\t' });
        string command = (space < 0 ? text : text.Substring(0, space)).ToLowerInvariant();
        string rest = space < 0 ? string.Empty : text.Substring(space + 1).Trim();
        try
        {
            switch (command)
            {
                case "quit":
                    return false;
                case "click":
                    Click(rest, output);
                    break;
                case "tap":
                    Tap(rest, output);
                    break;
                case "drag":
                    Drag(rest, output);
                    break;
                case "key":
                    Key(rest, output);
                    break;
                case "pinch":
                    Pinch(rest, output);
                    break;
                case "swipe":
                    Swipe(rest, output);
                    break;
                case "wait":
                    float seconds;
                    if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0f)
                        Engine.Run(seconds);
                    else
                    {
                        output.WriteLine("wait: give a number of seconds");
                        Engine.Frame();
                    }
                    break;
                case "show":
                    Show(Unquote(rest), output);
                    Engine.Frame();
                    break;
                default:
                    output.WriteLine("unknown command: " + command + " (click, tap, drag, key, pinch, swipe, wait, show, quit)");
                    Engine.Frame();
                    break;
            }
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
        output.Flush();
        return !Engine.QuitRequested;
    }

    static GameObject Find(string path, string command, TextWriter output)
    {
        GameObject go = path.Length == 0 ? null : Engine.Find(path);
        if (go == null)
            output.WriteLine(command + ": no object at " + (path.Length == 0 ? "(no path)" : path));
        return go;
    }

    static void Click(string path, TextWriter output)
    {
        path = Unquote(path);
        GameObject go = Find(path, "click", output);
        if (go != null && !NGUIHost.Click(go))
            output.WriteLine("click: " + path + " did not run (" + (go.activeInHierarchy ? "collider off or no button" : "inactive") + ")");
        Engine.Frame();
    }

    static void Tap(string path, TextWriter output)
    {
        path = Unquote(path);
        GameObject go = Find(path, "tap", output);
        Camera camera = Camera.main;
        if (go == null || camera == null)
        {
            if (camera == null)
                output.WriteLine("tap: no main camera");
            Engine.Frame();
            return;
        }
        Vector3 point = camera.WorldToScreenPoint(go.transform.position);
        Input.SetTouches(Finger(point, TouchPhase.Began));
        Engine.Frame();
        Input.SetTouches(Finger(point, TouchPhase.Ended));
        Engine.Frame();
        Input.ClearTouches();
    }

    static Touch Finger(Vector3 point, TouchPhase phase, int fingerId = 0)
    {
        Touch touch = new Touch();
        touch.fingerId = fingerId;
        touch.position = new Vector2(point.x, point.y);
        touch.phase = phase;
        return touch;
    }

    // Fingers put down, moved by their deltas in one frame, and lifted: a frame for each step.
    static void Gesture(Vector2[] starts, Vector2[] deltas)
    {
        Touch[] touches = new Touch[starts.Length];
        for (int i = 0; i < touches.Length; i++)
            touches[i] = Finger(starts[i], TouchPhase.Began, i);
        Input.SetTouches(touches);
        Engine.Frame();
        for (int i = 0; i < touches.Length; i++)
        {
            touches[i] = Finger(starts[i] + deltas[i], TouchPhase.Moved, i);
            touches[i].deltaPosition = deltas[i];
        }
        Input.SetTouches(touches);
        Engine.Frame();
        for (int i = 0; i < touches.Length; i++)
            touches[i] = Finger(starts[i] + deltas[i], TouchPhase.Ended, i);
        Input.SetTouches(touches);
        Engine.Frame();
        Input.ClearTouches();
    }

    static Vector2 ScreenCentre { get { return new Vector2(Screen.width / 2f, Screen.height / 2f); } }

    // Two fingers 400 pixels apart about the screen's centre move apart by PIXELS (negative: together).
    static void Pinch(string rest, TextWriter output)
    {
        List<float> n = Numbers(rest);
        if (n.Count != 1)
        {
            output.WriteLine("pinch: give the pixels the fingers move apart (negative: together)");
            Engine.Frame();
            return;
        }
        Vector2 half = new Vector2(n[0] / 2f, 0f), apart = new Vector2(200f, 0f);
        Gesture(new[] { ScreenCentre - apart, ScreenCentre + apart }, new[] { -half, half });
    }

    // One finger put down at the screen's centre and moved by DX, DY pixels.
    static void Swipe(string rest, TextWriter output)
    {
        List<float> n = Numbers(rest);
        if (n.Count != 2)
        {
            output.WriteLine("swipe: give DX DY in pixels");
            Engine.Frame();
            return;
        }
        Gesture(new[] { ScreenCentre }, new[] { new Vector2(n[0], n[1]) });
    }

    // The key is held down for one frame.
    static void Key(string rest, TextWriter output)
    {
        KeyCode key;
        if (!Enum.TryParse(rest, true, out key))
        {
            output.WriteLine("key: no key " + rest + " (" + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")");
            Engine.Frame();
            return;
        }
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
    }

    static List<float> Numbers(string s)
    {
        List<float> numbers = new List<float>();
        foreach (string word in Split(s))
        {
            float value;
            if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return new List<float>();
            numbers.Add(value);
        }
        return numbers;
    }

    static void Drag(string rest, TextWriter output)
    {
        List<string> paths = Split(rest);
        if (paths.Count != 2)
            output.WriteLine("drag: give two paths (quote paths with spaces)");
        else
        {
            GameObject item = Find(paths[0], "drag", output);
            GameObject surface = Find(paths[1], "drag", output);
            if (item != null && surface != null && !NGUIHost.DragDrop(item, surface))
                output.WriteLine("drag: " + paths[0] + " could not be dragged");
        }
        Engine.Frame();
    }

    // What the screen shows under PATH, or under every root: "path: text" for every label on an
    // active object; "path: [texture] width px" for every texture the latest frame's OnGUI drew over
    // the object at path (Energy's bars); "path floats: text" for every HUD text added since the
    // last show over that object; the main camera's position and rotation.
    static void Show(string path, TextWriter output)
    {
        List<GameObject> roots = new List<GameObject>();
        if (path.Length == 0)
            roots.AddRange(Engine.Roots);
        else
        {
            GameObject go = Find(path, "show", output);
            if (go == null)
                return;
            roots.Add(go);
        }
        foreach (GameObject root in roots)
        {
            foreach (UILabel label in root.GetComponentsInChildren<UILabel>(true))
            {
                if (label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(label.text))
                    output.WriteLine(PathOf(label.transform) + ": " + label.text.Replace("\r", "").Replace("\n", "\\n"));
            }
        }
        foreach (GUI.Drawing d in GUI.drawn)
            if (d.owner != null && Under(d.owner.transform, roots))
                output.WriteLine(PathOf(d.owner.transform) + ": [" + (d.image == null ? "" : d.image.name) + "] "
                    + d.position.width.ToString("0.#", CultureInfo.InvariantCulture) + " px");
        for (; FloatsShown < HUDText.log.Count; FloatsShown++)
        {
            HUDText.Entry e = HUDText.log[FloatsShown];
            Transform over = FloatingOver(e.hud);
            if (over != null && Under(over, roots))
                output.WriteLine(PathOf(over) + " floats: " + e.text);
        }
        Camera camera = Camera.main;
        if (camera != null && Under(camera.transform, roots))
            output.WriteLine(PathOf(camera.transform) + ": position " + camera.transform.position.ToString("0.##")
                + " rotation " + camera.transform.rotation.eulerAngles.ToString("0.##"));
    }

    // HUDText.log entries already printed by show.
    public static int FloatsShown;

    // The object a floating text follows (UIFollowTarget on the HUD element), else the element itself.
    static Transform FloatingOver(HUDText hud)
    {
        if (hud == null)
            return null;
        for (Transform t = hud.transform; t != null; t = t.parent)
            foreach (UIFollowTarget follow in t.GetComponents<UIFollowTarget>())
                if (follow.target != null)
                    return follow.target;
        return hud.transform;
    }

    static bool Under(Transform t, List<GameObject> roots)
    {
        for (; t != null; t = t.parent)
            if (roots.Contains(t.gameObject))
                return true;
        return false;
    }

    static string PathOf(Transform t)
    {
        StringBuilder path = new StringBuilder(t.name);
        for (Transform p = t.parent; p != null; p = p.parent)
            path.Insert(0, p.name + "/");
        return path.ToString();
    }

    static string Unquote(string s)
    {
        s = s.Trim();
        return s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
    }

    // Whitespace-separated words, a double-quoted word may hold spaces.
    static List<string> Split(string s)
    {
        List<string> words = new List<string>();
        int i = 0;
        while (i < s.Length)
        {
            if (char.IsWhiteSpace(s[i]))
            {
                i++;
                continue;
            }
            int end;
            if (s[i] == '"')
            {
                end = s.IndexOf('"', i + 1);
                if (end < 0)
                    end = s.Length;
                words.Add(s.Substring(i + 1, end - i - 1));
                i = end + 1;
            }
            else
            {
                end = i;
                while (end < s.Length && !char.IsWhiteSpace(s[end]))
                    end++;
                words.Add(s.Substring(i, end - i));
                i = end;
            }
        }
        return words;
    }
}
