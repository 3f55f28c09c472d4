// Stand-in for the native message popups (Stan's Assets AndroidMessage / IOSMessage): Create prints
// "[message] title: text" to standard output and records the message in Shown.
using System.Collections.Generic;

public class AndroidMessage
{
    public static readonly List<AndroidMessage> Shown = new List<AndroidMessage>();

    public string Title { get; private set; }
    public string Message { get; private set; }

    public static AndroidMessage Create(string title, string message)
    {
        AndroidMessage m = new AndroidMessage { Title = title, Message = message };
        Shown.Add(m);
        System.Console.WriteLine("[message] " + title + ": " + message);
        return m;
    }
}

public class IOSMessage
{
    public static readonly List<IOSMessage> Shown = new List<IOSMessage>();

    public string Title { get; private set; }
    public string Message { get; private set; }

    public static IOSMessage Create(string title, string message)
    {
        IOSMessage m = new IOSMessage { Title = title, Message = message };
        Shown.Add(m);
        System.Console.WriteLine("[message] " + title + ": " + message);
        return m;
    }
}
