// Stand-in for the native message popups (Stan's Assets AndroidMessage / IOSMessage): Create prints
// "[message] title: text" to standard output and records the message in Shown.
using System.Collections.Generic;

public class AndroidMessage : NativeMessage<AndroidMessage> { }

public class IOSMessage : NativeMessage<IOSMessage> { }

// What the two popups share; each type keeps its own Shown list.
public class NativeMessage<T> where T : NativeMessage<T>, new()
{
    public static readonly List<T> Shown = new List<T>();

    public string Title { get; private set; }
    public string Message { get; private set; }

    public static T Create(string title, string message)
    {
        T m = new T { Title = title, Message = message };
        Shown.Add(m);
        System.Console.WriteLine("[message] " + title + ": " + message);
        return m;
    }
}
