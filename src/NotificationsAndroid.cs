/*
 * Wraps a static Java plugin class and forwards scheduling and clearing calls through
 * AndroidJavaClass.CallStatic. Init must run before any other call, because every method uses
 * pluginClass and only Init assigns it. Dates are sent as milliseconds measured from the Unix
 * epoch shifted by the local UTC offset.
 */
using UnityEngine;
using System;

public static class NotificationsAndroid
{	
    // Requires Java Class
    private static AndroidJavaClass pluginClass;
    private static DateTime startTime;

    static NotificationsAndroid()
    {
        var unixEpoch = new DateTime(1970, 1, 1);
        // The offset is read once, at type initialization. With an offset of +2 hours, startTime
        // is 1970-01-01 02:00, so subtracting it from a local time yields milliseconds since the
        // Unix epoch in UTC.
        startTime = unixEpoch.AddHours((DateTime.Now - DateTime.UtcNow).TotalHours);
    }
    public static void Init()
    {
        pluginClass = new AndroidJavaClass("com.tb.notification.NotificationUnityPlugin");
        pluginClass.CallStatic("_init");
    }
    public static void SetDefaultStrings()
    {
        pluginClass.CallStatic("_setDefaultStrings");
    }

    /// <summary>
    /// millisToRepeat is passed through unchanged as the repeat interval.
    /// </summary>
    public static void SetRepeatingNotification(int id, DateTime timeToFire, long millisToRepeat)
    {
        pluginClass.CallStatic("_scheduleRepeatingNotification", id, GetMillisFromDate(timeToFire), millisToRepeat);
    }

    public static void SetRepeatingNotification(int id, DateTime timeToFire, long millisToRepeat, string status, string title, string content)
    {
        pluginClass.CallStatic("_scheduleRepeatingNotification", id, GetMillisFromDate(timeToFire), millisToRepeat, status, title, content);
    }


    public static void SetNotification(int id, DateTime timeToFire)
    {
        pluginClass.CallStatic("_scheduleNotification", id, GetMillisFromDate(timeToFire));
    }

    public static void SetNotification(int id, DateTime timeToFire, string status, string title, string content)
    {
        pluginClass.CallStatic("_scheduleNotification", id, GetMillisFromDate(timeToFire), status, title, content);
    }


    /// <summary>
    /// These overloads send day, hour and minute as plain ints rather than a converted timestamp.
    /// </summary>
    public static void SetNotification(int id, int dayOfWeek, int hour, int minute)
    {
        pluginClass.CallStatic("_scheduleNotification", id, dayOfWeek, hour, minute);
    }

    public static void SetNotification(int id, int dayOfWeek, int hour, int minute, string status, string title, string content)
    {
        pluginClass.CallStatic("_scheduleNotification", id, dayOfWeek, hour, minute, status, title, content);
    }


    public static void Clear(int id)
    {
        pluginClass.CallStatic("_clear", id);
    }
    public static void ClearFew(int count, bool clearExisting = true)
    {
        pluginClass.CallStatic("_clearAll", count, clearExisting);
    }
    public static void ClearAll(bool clearExisting = true)
    {
        pluginClass.CallStatic("_clearAll", clearExisting);
    }
    private static long GetMillisFromDate(DateTime date)
    {
        TimeSpan diff = date - startTime;
        // The cast truncates fractional milliseconds, and dates before startTime give negative
        // values.
        return (long)diff.TotalMilliseconds;
    }
}
