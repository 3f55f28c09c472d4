// Stand-ins for UnityEngine.Resources and UnityEngine.TextAsset. Load(path) gives, in this order:
// a prefab registered by the host (built once, as an asset), a TextAsset from a file under the
// output's Resources/ folder (any extension), a blank AudioClip for "Sounds/..." paths, else a
// blank placeholder prefab named after the last path segment. Results are cached per path.
using System;
using System.IO;

namespace UnityEngine;

public static class Resources
{
    public static Object Load(string path)
    {
        if (Engine.resources.TryGetValue(path, out Object cached) && cached) return cached;
        string last = path.Substring(path.LastIndexOf('/') + 1);
        Object result;
        if (Engine.prefabs.TryGetValue(path, out System.Func<GameObject> build))
            result = Engine.BuildAsset(build);
        else if (FindFile(path) is string file)
            result = new TextAsset(File.ReadAllBytes(file)) { name = last };
        else if (path.StartsWith("Sounds/"))
            result = new AudioClip { name = last };
        else
            result = Engine.BuildAsset(() => new GameObject(last));
        Engine.resources[path] = result;
        return result;
    }

    static string FindFile(string path)
    {
        string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
        if (!Directory.Exists(dir)) return null;
        foreach (string f in Directory.GetFiles(dir))
            if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return f;
        return null;
    }
}

public class TextAsset : Object
{
    readonly byte[] m_Bytes;

    internal TextAsset(byte[] bytes) { m_Bytes = bytes; }

    public byte[] bytes { get { return m_Bytes; } }
}
