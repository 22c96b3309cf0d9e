/*
 * Stands in for Android's status-bar notifications (Android.App.NotificationManager,
 * NotificationChannel, Notification and Notification.Builder) and for PendingIntent.GetActivity.
 * There is no status bar here: posting a notification prints one tagged line with its title, text
 * and the extras of the intent a tap would start (the host plays the tap, see its --extra).
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5,
    }

    [Flags]
    public enum NotificationFlags
    {
        AutoCancel = 16,
    }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }

        public string Name { get; }

        public NotificationImportance Importance { get; }
    }

    public partial class Notification : Java.Lang.Object
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";

        Notification()
        {
        }

        public string ChannelId { get; private set; }

        public int Icon { get; private set; }

        public NotificationFlags Flags { get; private set; }

        /// <summary>
        /// Title and text, under ExtraTitle and ExtraText, as Android keeps them.
        /// </summary>
        public Bundle Extras { get; } = new Bundle();

        /// <summary>
        /// What a tap on the notification sends; null when none was set.
        /// </summary>
        public PendingIntent ContentIntent { get; private set; }

        public partial class Builder : Java.Lang.Object
        {
            readonly string channelId;
            int icon;
            string title;
            string text;
            PendingIntent contentIntent;
            bool autoCancel;

            public Builder(Context context)
            {
            }

            public Builder(Context context, string channelId)
            {
                this.channelId = channelId;
            }

            public Builder SetSmallIcon(int icon)
            {
                this.icon = icon;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                this.text = text;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                contentIntent = intent;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                this.autoCancel = autoCancel;
                return this;
            }

            public Notification Build()
            {
                Notification notification = new Notification();
                notification.ChannelId = channelId;
                notification.Icon = icon;
                notification.ContentIntent = contentIntent;
                if (autoCancel)
                    notification.Flags |= NotificationFlags.AutoCancel;
                notification.Extras.PutString(ExtraTitle, title);
                notification.Extras.PutString(ExtraText, text);
                return notification;
            }
        }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        static readonly NotificationManager instance = new NotificationManager();

        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();

        NotificationManager()
        {
        }

        public static NotificationManager FromContext(Context context)
        {
            return instance;
        }

        /// <summary>
        /// Creating a channel that exists only updates its name.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (channels)
            {
                channels[channel.Id] = channel;
            }
        }

        /// <summary>
        /// On Android 8 and later a notification for a channel that was never created is not
        /// shown; here it is printed as dropped.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            string channelName;
            lock (channels)
            {
                NotificationChannel channel;
                channelName = notification.ChannelId != null && channels.TryGetValue(notification.ChannelId, out channel) ? channel.Name : null;
            }
            string line = "#" + id
                + " title=\"" + notification.Extras.GetString(Notification.ExtraTitle) + "\""
                + " text=\"" + notification.Extras.GetString(Notification.ExtraText) + "\""
                + " extras=" + (notification.ContentIntent != null ? notification.ContentIntent.Intent.Extras.ToString() : "none");
            if (notification.ChannelId != null && channelName == null)
            {
                AppData.Print("Notification", "dropped, no channel " + notification.ChannelId + ": " + line);
                return;
            }

            AppData.Print("Notification", line);
        }
    }

    public partial class PendingIntent
    {
        static readonly List<PendingIntent> activityIntents = new List<PendingIntent>();

        /// <summary>
        /// As on a phone, the same request code and an equal intent give the same PendingIntent;
        /// UpdateCurrent puts the new intent's extras in it.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (activityIntents)
            {
                foreach (PendingIntent existing in activityIntents)
                {
                    if (existing.requestCode == requestCode && existing.intent.FilterEquals(intent))
                    {
                        if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                            existing.intent = intent;
                        return existing;
                    }
                }
                PendingIntent pendingIntent = new PendingIntent(context, requestCode, intent);
                activityIntents.Add(pendingIntent);
                return pendingIntent;
            }
        }
    }
}
