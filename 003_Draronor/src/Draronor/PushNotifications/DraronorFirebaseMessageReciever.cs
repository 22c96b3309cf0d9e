/*
 * Registers as the service for Firebase messaging events and gives the shared receiver base
 * MainActivity as its activity type, a notification icon resource id and the channel name.
 */
using Android.App;
using Android.Content;
using Firebase.Messaging;
using SimpleWordSearch;

namespace Draronor.PushNotifications
{
    //You must subscribe to this service in the manifest to handle Firebase Messages
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class DraronorFirebaseMessageReciever : DraronorFirebaseMessagingReceiverBase<MainActivity>
    {
        protected override int Icon { get { return 2130837528; } }

        protected override string ChannelName { get { return "Word Search"; } }
    }
}
