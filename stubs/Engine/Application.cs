// Stand-ins for UnityEngine.Application, RuntimePlatform and SystemLanguage: the platform and
// system language are set by the host; OpenURL prints the address; Quit asks the host to stop
// (Engine.QuitRequested) and sends OnApplicationQuit once the current frame is over.
using System;

namespace UnityEngine;

public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

public enum SystemLanguage { English = 10, German = 15, Korean = 23 }

public static class Application
{
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
    public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;

    public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

    public static void Quit()
    {
        if (Engine.QuitRequested) return;
        Engine.QuitRequested = true;
        Engine.Quit();
    }
}
