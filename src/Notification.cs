/*
 * Wraps local notifications for two platforms. On Android, scheduling and cancelling go by id
 * through the AndroidNotificationManager singleton, with the title taken from Language.Instance
 * string 84. On Apple, an ISN_LocalNotification is built to fire a given number of seconds from
 * now. That path subscribes a self-removing result handler before scheduling and stores the fire
 * time in _time and the new id in lastNotificationId. Debug logging is gated by
 * VerifyManager.Instance._debug.
 */
using UnityEngine;
using System;
using SA.Common.Pattern;

public class Notification : MonoBehaviour
{
    private bool _notification;
    private int lastNotificationId = 0;
    public int _time;

    public static Notification Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ScheduleNotification(int id, int time, string text)
    {
        string _title = Language.Instance.StringLocal(84);

        // The id passed here is the key that CancelScheduledNotification later uses to remove this
        // notification.
        AndroidNotificationBuilder builder = new AndroidNotificationBuilder(id, _title, text, time);
        Singleton<AndroidNotificationManager>.Instance.ScheduleLocalNotification(builder);

        if (VerifyManager.Instance._debug)
        {
            Debug.Log("Notification Time: " + time + " Message : " + text);
        }
    }

    public void NotificationCheck()
    {
        if (VerifyManager.Instance._debug)
        {
            Debug.Log("체크하면 알림메시지 안뜸...아직 연결 안됨");
        }
        _notification = !_notification;
    }

    public void CancelScheduledNotification(int id)
    {
        Singleton<AndroidNotificationManager>.Instance.CancelLocalNotification(id, true);
    }

    public void CancelAll()
    {
        Singleton<AndroidNotificationManager>.Instance.CancelAllLocalNotifications();
    }

    #region Apple Notification Methods


    //--------------------------------------
    //  Apple Notifications Methods
    //--------------------------------------

    public void AppleScheduleNotification(int time, string text)
    {
        // The handler is attached before Schedule so the result event is not missed, and it
        // detaches itself on its first call.
        ISN_LocalNotificationsController.OnNotificationScheduleResult += OnNotificationScheduleResult;

        ISN_LocalNotification notification = new ISN_LocalNotification(DateTime.Now.AddSeconds(time), text, true);
        notification.SetData("some_test_data");
        notification.SetSoundName("purchase_ok.wav");
        notification.SetBadgesNumber(1);
        notification.Schedule();

        // This reads DateTime.Now a second time, so the stored timestamp can differ slightly from
        // the instant actually scheduled.
        _time = SingletonDontDestroy<Util>.Instance.GetTimestamp(DateTime.Now.AddSeconds(time));

        lastNotificationId = notification.Id;
    }

    //--------------------------------------
    // Events
    //--------------------------------------

    void HandleOnLocalNotificationReceived(ISN_LocalNotification notification)
    {
        IOSMessage.Create("Notification Received", "Messgae: " + notification.Message + "\nNotification Data: " + notification.Data);
    }

    private void OnNotificationScheduleResult(SA.Common.Models.Result res)
    {
        // Detaching first keeps repeated schedule calls from stacking handlers on the static
        // event.
        ISN_LocalNotificationsController.OnNotificationScheduleResult -= OnNotificationScheduleResult;
        string msg = string.Empty;
        if (res.IsSucceeded)
        {
            msg += "Notification was successfully scheduled\n allowed notifications types: \n";
        }
        else
        {
            msg += "Notification scheduling failed";
        }
    }

    #endregion
}
