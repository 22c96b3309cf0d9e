/*
 * Builds and posts a status-bar notification step by step: a notification channel (Android 8 and
 * later require one), an intent that opens the given activity with extras, then icon, title and
 * text. Tapping the notification starts that activity with the extras.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Draronor
{
    public class NotificationHelper
    {
        /// <summary>
        /// One channel for all the app's notifications; CreateChannel only sets its visible name.
        /// </summary>
        public const string ChannelId = "lorvivio-notifications";

        /// <summary>
        /// Each notification gets its own id and request code, so a new one neither replaces an
        /// earlier one nor overwrites the extras of its pending intent.
        /// </summary>
        private static int _lastNotificationId = (int)(DateTime.UtcNow.Ticks % 100000);

        private readonly Context _context;
        private readonly NotificationManager _notificationManager;

        private Intent _intent;
        private int _icon;
        private string _title;
        private string _content;

        public NotificationHelper(Context context)
        {
            _context = context;
            _notificationManager = NotificationManager.FromContext(context);
        }

        public NotificationHelper CreateChannel(string name)
        {
            if ((int)Build.VERSION.SdkInt >= 26)
            {
                var channel = new NotificationChannel(ChannelId, name, NotificationImportance.Default);
                _notificationManager.CreateNotificationChannel(channel);
            }
            return this;
        }

        public NotificationHelper CreateIntent(Type activity)
        {
            _intent = new Intent(_context, activity);
            return this;
        }

        /// <summary>
        /// Call after CreateIntent; the extra travels with the intent the tap starts.
        /// </summary>
        public NotificationHelper PutIntentExtra(string key, string value)
        {
            _intent.PutExtra(key, value);
            return this;
        }

        public NotificationHelper SetIcon(int resId)
        {
            _icon = resId;
            return this;
        }

        public NotificationHelper SetTitle(string title)
        {
            _title = title;
            return this;
        }

        public NotificationHelper SetContent(string content)
        {
            _content = content;
            return this;
        }

        public void Notify()
        {
            int id = System.Threading.Interlocked.Increment(ref _lastNotificationId);

            Notification.Builder builder = (int)Build.VERSION.SdkInt >= 26
                ? new Notification.Builder(_context, ChannelId)
                : new Notification.Builder(_context);

            builder.SetSmallIcon(_icon)
                .SetContentTitle(_title)
                .SetContentText(_content)
                .SetAutoCancel(true);

            if (_intent != null)
            {
                builder.SetContentIntent(PendingIntent.GetActivity(_context, id, _intent, PendingIntentFlags.UpdateCurrent));
            }

            _notificationManager.Notify(id, builder.Build());
        }
    }
}
