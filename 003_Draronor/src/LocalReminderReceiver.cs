/*
 * Keeps a local reminder going. When the alarm fires, the receiver posts a notification unless the
 * game is visible or the trigger is device boot, and then sets the next alarm 18 hours ahead. The
 * game-thread entry point saves the localized title and text into shared preferences, so the
 * receiver can build the notification without game state and falls back to fixed English text if
 * nothing was saved.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Draronor;
using SimpleWordSearch;

[BroadcastReceiver]
[IntentFilter(new[] {Intent.ActionBootCompleted})]
public class LocalReminderReceiver : BroadcastReceiver
{
    const string TitleKey = "title";
    const string ContentKey = "content";
    const string DefaultTitle = "Word Search";
    const string DefaultContent = "Your Daily Puzzle is Available";
    public override void OnReceive(Context context, Intent intent)
    {
        // The notification is skipped while the game is on screen and at boot, but the next alarm
        // is always scheduled so the reminder chain continues.
        if (!MainActivity.Visible && intent?.Action != Intent.ActionBootCompleted)
            ShowNotification(context);

        ScheduleNotification(context);
    }

    public static void ScheduleNotification()
    {
        // The localized strings come from game-side objects, which must already exist.
        if (JalviNo.PlatformHelper == null || MainActivity.Current == null)
            throw new InvalidOperationException("must be called from game thread!");

        string GetString(string key) => JalviNo.PlatformHelper.GetResourceString(key);

        // Commit writes the strings synchronously, so they are stored before the alarm is set.
        PreferenceManager.GetDefaultSharedPreferences(MainActivity.Current)
            .Edit()
            .PutString(TitleKey, GetString("GameTitle"))
            .PutString(ContentKey, GetString("Notification/Content"))
            .Commit();

        ScheduleNotification(MainActivity.Current);
    }

    static void ScheduleNotification(Context context)
    {
        var alarmManager = AlarmManager.FromContext(context);
        var intent = new Intent(context, typeof(LocalReminderReceiver));
        // The same intent and request code 0 always map to one PendingIntent, so only one reminder
        // alarm exists at a time.
        var pendingIntent = PendingIntent.GetBroadcast(context, 0, intent, PendingIntentFlags.UpdateCurrent);
        // 18 hours is 64,800,000 ms past the current elapsed realtime; the added seconds term is
        // 0.
        var alarmTime = SystemClock.ElapsedRealtime() + (long)TimeSpan.FromHours(18).TotalMilliseconds + (long)TimeSpan.FromSeconds(0).TotalMilliseconds;

        // Cancelling first replaces any pending alarm, so each call restarts the 18-hour wait.
        alarmManager.Cancel(pendingIntent);
        alarmManager.Set(AlarmType.ElapsedRealtime, alarmTime, pendingIntent);
    }

    static void ShowNotification(Context context)
    {
        // Reads the strings saved by the game-thread ScheduleNotification, or the defaults if none
        // were saved.
        var sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(context);
        
        new NotificationHelper(context)
            .CreateChannel(DefaultTitle)
            .CreateIntent(typeof(MainActivity))
            .SetIcon(Resource.Drawable.icon)
            .SetTitle(sharedPreferences.GetString(TitleKey, DefaultTitle))
            .SetContent(sharedPreferences.GetString(ContentKey, DefaultContent))
            .Notify();
    }
}
