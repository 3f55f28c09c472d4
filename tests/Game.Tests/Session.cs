using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One run of the program as a player starts it: fresh engine, saved progress in a temporary
// folder, the title scene loaded; commands typed as on the host's standard input.
public class Session : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
    public string PrefsPath { get { return Path.Combine(Folder, "prefs"); } }

    public Session(SystemLanguage language = SystemLanguage.English)
    {
        Directory.CreateDirectory(Folder);
        Application.systemLanguage = language;
        Restart();
    }

    // Runs the command lines and returns what the program printed (the stand-ins' and the game's own
    // console output too, as on the host's standard output); fails on a game exception.
    public string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
                Commands.Execute(line, output);
        }
        finally { Console.SetOut(console); }
        Assert.Empty(Engine.Exceptions);
        return output.ToString();
    }

    // Quits and starts the program again on the same saved progress, as a new process: the
    // game's static fields (all default-initialised) start from their defaults again. debug: the
    // host's --debug option.
    public void Restart(bool debug = false)
    {
        Type[] types = typeof(VerifyManager).Assembly.GetTypes();
        var closed = types.Where(t => !t.IsGenericTypeDefinition && t.BaseType != null && t.BaseType.IsGenericType
            && t.BaseType.GetGenericTypeDefinition() == typeof(SingletonDontDestroy<>)).Select(t => t.BaseType);
        foreach (Type t in types.Where(t => !t.IsGenericTypeDefinition).Concat(closed))
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly && !f.Name.Contains("<"))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        HostRun.Start(PrefsPath, debug);
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
