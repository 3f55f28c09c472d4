using System;
using System.IO;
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
        HostRun.Start(PrefsPath);
    }

    // Runs the command lines and returns what the program printed; fails on a game exception.
    public string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines)
            Commands.Execute(line, output);
        Assert.Empty(Engine.Exceptions);
        return output.ToString();
    }

    // Quits and starts the program again on the same saved progress.
    public void Restart()
    {
        HostRun.Start(PrefsPath);
    }

    public void Dispose()
    {
        Engine.Reset();
        try { Directory.Delete(Folder, true); } catch (IOException) { }
    }
}
