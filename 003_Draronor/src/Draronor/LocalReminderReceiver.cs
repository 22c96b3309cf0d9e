/*
 * Runs a repeating local reminder from a broadcast receiver. ScheduleNotification(Context) sets an
 * alarm that fires the TReceiver broadcast after the configured delay. On each broadcast,
 * OnReceive builds a TConfig, shows a notification that opens TActivity when CanShow is true, and
 * always schedules the next alarm, so the reminder repeats until the alarm is cancelled.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using System;

namespace Draronor
{
    public abstract class LocalReminderConfig
    {
        /// <summary>
        /// Delay from scheduling until the reminder fires.
        /// </summary>
        public abstract long DelayInSeconds { get; }

        public Context Context { get; private set; }

        /// <summary>
        /// Checked on each broadcast; when false, nothing is shown but the next alarm is still set.
        /// </summary>
        public abstract bool CanShow { get; }

        public abstract string Title { get; }

        public abstract string Content { get; }

        public abstract int Icon { get; }

        public LocalReminderConfig(Context context)
        {
            this.Context = context;
        }
    }

    public class LocalReminderReceiver<TReceiver, TConfig, TActivity> : BroadcastReceiver
        where TReceiver : BroadcastReceiver
        where TConfig : LocalReminderConfig
        where TActivity : Activity
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var config = GetConfig(context);

            if (config.CanShow)
            {
                ShowNotification(config);
            }

            ScheduleNotification(config);
        }

        public static void ScheduleNotification(Context context)
        {
            ScheduleNotification(GetConfig(context));
        }

        private static void ScheduleNotification(LocalReminderConfig config)
        {
            var alarmManager = AlarmManager.FromContext(config.Context);

            var alarmIntent = new Intent(config.Context, typeof(TReceiver));

            // A fixed request code and the same intent give the same PendingIntent, so Cancel
            // removes any earlier alarm and only one stays pending.
            var alarmPendingIntent = PendingIntent.GetBroadcast(config.Context, 0, alarmIntent, PendingIntentFlags.UpdateCurrent);

            // Example: 86400 seconds gives 86,400,000 ms, one day after the current elapsed time,
            // which includes time spent asleep.
            long interval = config.DelayInSeconds * 1000;

            long next = SystemClock.ElapsedRealtime() + interval;

            alarmManager.Cancel(alarmPendingIntent);
            alarmManager.Set(AlarmType.ElapsedRealtime, next, alarmPendingIntent);
        }

        private static void ShowNotification(LocalReminderConfig config)
        {
            new NotificationHelper(config.Context)
                .CreateChannel(config.Title)
                .CreateIntent(typeof(TActivity))
                .SetIcon(config.Icon)
                .SetTitle(config.Title)
                .SetContent(config.Content)
                .Notify();
        }

        private static LocalReminderConfig GetConfig(Context context)
        {
            // TConfig needs a public constructor taking a Context; otherwise Activator throws.
            return (LocalReminderConfig)Activator.CreateInstance(typeof(TConfig), context);
        }
    }
}
