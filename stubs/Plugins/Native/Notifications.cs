// Stand-in for the native local-notification plugins (Stan's Assets Android Native / IOS Native):
// AndroidNotificationBuilder, AndroidNotificationManager, ISN_LocalNotification,
// ISN_LocalNotificationsController. Nothing is shown; schedules are printed ("[notification] ...") and
// the Android ones kept in a public list.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;

public class AndroidNotificationBuilder
{
    public AndroidNotificationBuilder(int id, string title, string message, int time)
    {
        Id = id;
        Title = title;
        Message = message;
        Time = time;
    }

    public int Id { get; private set; }
    public string Title { get; private set; }
    public string Message { get; private set; }
    /// <summary>Seconds from scheduling until it fires.</summary>
    public int Time { get; private set; }
}

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
    /// <summary>Notifications scheduled and not cancelled; scheduling an id again replaces it.</summary>
    public readonly List<AndroidNotificationBuilder> Scheduled = new List<AndroidNotificationBuilder>();

    public int ScheduleLocalNotification(AndroidNotificationBuilder builder)
    {
        Scheduled.RemoveAll(b => b.Id == builder.Id);
        Scheduled.Add(builder);
        Console.WriteLine("[notification] " + builder.Id + " in " + builder.Time + " s: " + builder.Title + ": " + builder.Message);
        return builder.Id;
    }

    public void CancelLocalNotification(int id, bool clearFromPrefs = true)
    {
        Scheduled.RemoveAll(b => b.Id == id);
    }

    public void CancelAllLocalNotifications()
    {
        Scheduled.Clear();
    }
}

public class ISN_LocalNotification
{
    private static int _lastId;

    public ISN_LocalNotification(DateTime time, string message, bool useSound = true)
    {
        Id = ++_lastId;
        Date = time;
        Message = message;
    }

    public int Id { get; private set; }
    public DateTime Date { get; private set; }
    public string Message { get; private set; }
    public string Data { get; private set; }

    public void SetData(string data) { Data = data; }
    // No sound is played and no badge shown.
    public void SetSoundName(string soundName) { }
    public void SetBadgesNumber(int badges) { }

    public void Schedule()
    {
        ISN_LocalNotificationsController.Schedule(this);
    }
}

public static class ISN_LocalNotificationsController
{
    public static event System.Action<Result> OnNotificationScheduleResult;

    internal static void Schedule(ISN_LocalNotification notification)
    {
        Console.WriteLine("[notification] " + notification.Id + " at " + notification.Date + ": " + notification.Message);
        System.Action<Result> handlers = OnNotificationScheduleResult;
        if (handlers != null) handlers(new Result(true));
    }
}
