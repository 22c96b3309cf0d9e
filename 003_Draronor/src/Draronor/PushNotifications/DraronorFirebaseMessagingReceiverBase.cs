/*
 * Turns each incoming cloud push message into a phone notification that opens TActivity when
 * tapped. OnMessageReceived hands the message's data map to SendNotification, which uses
 * NotificationHelper to create a channel and a launch intent for TActivity. It then copies every
 * data pair onto that intent as an extra, reads the title and body from two fixed keys, and posts
 * the notification. Subclasses supply only the icon and the channel name.
 */
using System;
using System.Collections.Generic;

namespace Draronor.PushNotifications
{
    public abstract class DraronorFirebaseMessagingReceiverBase<TActivity> : Firebase.Messaging.FirebaseMessagingService
        where TActivity : Android.App.Activity
    {
        public const string ChannelId = "lorvivio-notifications";

        protected abstract int Icon { get; }

        protected abstract string ChannelName { get; }

        private string Tag
        {
            get
            {
                return Dalmelor.FenleRex.GetLogTagPushNotifications();
            }
        }

        public override void OnMessageReceived(Firebase.Messaging.RemoteMessage message)
        {
            Android.Util.Log.Verbose(Tag, "LORVIVIOFirebaseMessageReciever::OnMessageReceived");
            try
            {
                // Any exception thrown by SendNotification is caught here, so it never leaves this
                // service callback.
                SendNotification(message.Data);
            }
            catch (Exception)
            {
            }
        }

        private void SendNotification(IDictionary<string, string> data)
        {
            Android.Util.Log.Verbose(Tag, "LORVIVIOFirebaseMessageReciever::SendNotification start");
            try
            {
                NotificationHelper notificationHelper = new NotificationHelper(this)
                    .CreateChannel(ChannelName)
                    .CreateIntent(typeof(TActivity));

                // Every pair is copied, the title and body keys included, so the activity opened
                // from the notification receives the whole payload as intent extras.
                foreach (string key in data.Keys)
                {
                    Android.Util.Log.Verbose(Tag, "SendNotification: Data: " + key + " -> " + data[key]);
                    notificationHelper.PutIntentExtra(key, data[key]);
                }

                Android.Util.Log.Verbose(Tag, "LORVIVIOFirebaseMessageReciever::SendNotification 1");

                // The indexer throws KeyNotFoundException when either key is absent; Notify is
                // then never reached, and the catch below logs the exception.
                string title = data["lorvivioTitle"];
                string body = data["lorvivioBody"];

                notificationHelper.SetIcon(Icon).SetTitle(title).SetContent(body).Notify();

                Android.Util.Log.Verbose(Tag, "LORVIVIOFirebaseMessageReciever::SendNotification 2");
            }
            catch (Exception ex)
            {
                DraronorEventLogger.LogBlocking("LORVIVIOFirebaseMessageReciever",
                    "Expcetion in LORVIVIOFirebaseMessageReciever::SendNotification: " + ex.ToString() + " #### ", true);
            }
        }

        protected DraronorFirebaseMessagingReceiverBase()
        {
        }
    }
}
