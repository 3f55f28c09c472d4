using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

// The start of the game, standing in for the Unity player: loads the title scene, then reads
// commands from standard input, one a line, each running at least one frame.
//   click PATH | tap PATH | drag PATH PATH | wait SECONDS | show [PATH] | quit
// PATH is "/"-separated from a scene root; quote it ("...") when it holds spaces.
// Option: --prefs FILE keeps the saved progress (PlayerPrefs) in FILE.
public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = null;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--prefs")
                prefs = args[i + 1];
        HostRun.Start(prefs);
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
    public static void Start(string prefsPath)
    {
        Engine.Reset();
        if (prefsPath != null)
            PlayerPrefs.FilePath = prefsPath;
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
                    output.WriteLine("unknown command: " + command + " (click, tap, drag, wait, show, quit)");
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

    static Touch Finger(Vector3 point, TouchPhase phase)
    {
        Touch touch = new Touch();
        touch.fingerId = 0;
        touch.position = new Vector2(point.x, point.y);
        touch.phase = phase;
        return touch;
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

    // Prints "path: text" for every label on an active object, under PATH or under every root.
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
