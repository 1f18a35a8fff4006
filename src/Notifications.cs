/*
 * Schedules weekly repeating reminders on four weekdays at a fixed hour. Set clears old schedules,
 * finds each day's next date, pushes it a week out if under four hours away, and registers it.
 */
using UnityEngine;
using System;

public static class Notifications
{
    static readonly int targetHour = 17;
    static readonly String defaultTitle = "Apocalypse Now!";
    static readonly String defaultMessage = "Humanity in Danger!";	

    // Initializes the notification plugin
    public static void Init()
    {
        NotificationsAndroid.Init();
        NotificationsAndroid.ClearAll();
    }

    // Sets 4 repeating notifications each on a each targetted day
    public static void Set()
    {
        // Init runs first so the plugin exists and old schedules are cleared before ids 0 to 3 are
        // registered.
        Init();
        CreateNotificationNextWeekday(DayOfWeek.Friday, targetHour);
        CreateNotificationNextWeekday(DayOfWeek.Saturday, targetHour, 1);
        CreateNotificationNextWeekday(DayOfWeek.Sunday, targetHour, 2);
        CreateNotificationNextWeekday(DayOfWeek.Wednesday, targetHour, 3);
    }

    static void CreateNotificationNextWeekday(DayOfWeek day, int hour, int id = 0)
    {
        // If now is Friday 15:00, NearestDay gives today 17:00, two hours away, so it moves to
        // next Friday.
        DateTime dt = NearestDay(day, hour);
        // Make sure the time is at least 4 hours from now
        if (dt - DateTime.Now < TimeSpan.FromHours(4))
            dt = dt.AddDays(7);

        CreateNotification(dt, defaultTitle, defaultMessage, id);
    }

    /// <summary>
    /// One week in milliseconds is 604,800,000, the unit the plugin expects.
    /// </summary>
    static void CreateNotification(DateTime date, string title, string message, int id = 0)
    {
        // Repeats once a week
        NotificationsAndroid.SetRepeatingNotification(id, date, TimeSpan.FromDays(7).Ticks / TimeSpan.TicksPerMillisecond, "Kill Enemies!", title, message);
    }

    static DateTime NearestDay(DayOfWeek dayOfWeek, int hour)
    {
        DateTime ret = DateTime.Now;
        // Adding 7 keeps the difference non-negative: Wednesday (3) from Friday (5) gives
        // (3-5+7)%7 = 5 days.
        int daysToAdd = ((int)dayOfWeek - (int)ret.DayOfWeek + 7) % 7;
        ret = ret.AddDays(daysToAdd);

        return new DateTime(ret.Year, ret.Month, ret.Day, hour, 0,0,0, ret.Kind);
    }
}
