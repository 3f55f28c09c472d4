// Stand-in for UnityEngine.Debug: messages go to standard output; DrawRay draws nothing.
using System;

namespace UnityEngine;

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    public static void DrawRay(Vector3 start, Vector3 dir) { }
}
