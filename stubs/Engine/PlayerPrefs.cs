// Stand-in for UnityEngine.PlayerPrefs: typed key/value pairs kept in a text file (FilePath), read
// lazily (again when FilePath changes) and written on every change and on Save().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine;

public static class PlayerPrefs
{
    public static string FilePath = Path.Combine(Environment.CurrentDirectory, ".playerprefs");

    static readonly Dictionary<string, KeyValuePair<char, string>> values = new Dictionary<string, KeyValuePair<char, string>>();
    static string loadedFrom;

    static Dictionary<string, KeyValuePair<char, string>> Values
    {
        get
        {
            if (loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values.Clear();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3 && p[0].Length == 1)
                            values[Unescape(p[1])] = new KeyValuePair<char, string>(p[0][0], Unescape(p[2]));
                    }
            }
            return values;
        }
    }

    static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

    static string Unescape(string s)
    {
        StringBuilder b = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c == '\\' && i + 1 < s.Length)
            {
                c = s[++i];
                c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
            }
            b.Append(c);
        }
        return b.ToString();
    }

    static string Get(string key, char type)
    {
        return Values.TryGetValue(key, out var v) && v.Key == type ? v.Value : null;
    }

    static void Set(string key, char type, string value)
    {
        Values[key] = new KeyValuePair<char, string>(type, value);
        // Every Set, DeleteKey and DeleteAll rewrites the file at once in this stub, whereas Unity
        // keeps changes in memory until Save or a normal quit.
        Save();
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        string v = Get(key, 'i');
        return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
    }

    public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

    public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }

    public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

    public static bool HasKey(string key) { return Values.ContainsKey(key); }

    public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }

    public static void DeleteAll() { Values.Clear(); Save(); }

    public static void Save()
    {
        StringBuilder b = new StringBuilder();
        foreach (var kv in Values)
            b.Append(kv.Value.Key).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
        string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        string tmp = FilePath + ".tmp";
        File.WriteAllText(tmp, b.ToString());
        File.Move(tmp, FilePath, true);
    }
}
