/*
 * Stands in for Android launching the app: it creates MainActivity as a launcher tap does, takes it
 * through OnCreate, OnStart and OnResume, runs the game in a window (the GL surface Android would
 * drive) and, when the window closes, takes the activity through OnPause, OnStop and OnDestroy.
 * It also plays Firebase and a tap on a notification: once the activity is resumed it has the
 * app's token service register the token, as Firebase does after an install; "--push key=value
 * ..." delivers a message with that data to the app's messaging service; "--extra key=value ..."
 * launches MainActivity with those extras, as a tap on the notification does.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Draronor;
using Draronor.PushNotifications;
using Firebase.Messaging;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SimpleWordSearch;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var activity = new MainActivity();
            // A launcher tap starts the activity with a MAIN intent, a notification tap with the
            // notification's intent: the activity and the message's data as extras.
            var intent = new Intent(activity, typeof(MainActivity));
            List<KeyValuePair<string, string>> extras = Pairs(args, "--extra");
            if (extras == null)
                intent.Action = Intent.ActionMain;
            else
                foreach (KeyValuePair<string, string> extra in extras)
                    intent.PutExtra(extra.Key, extra.Value);
            activity.Intent = intent;

            Instrumentation.CallActivityOnCreate(activity, null);
            Instrumentation.CallActivityOnStart(activity);
            Instrumentation.CallActivityOnResume(activity);

            new DraronorFirebaseIIDService().OnTokenRefresh();

            List<KeyValuePair<string, string>> push = Pairs(args, "--push");
            if (push != null)
            {
                var data = new Bundle();
                foreach (KeyValuePair<string, string> pair in push)
                    data.PutString(pair.Key, pair.Value);
                new DraronorFirebaseMessageReciever().OnMessageReceived(new RemoteMessage(data));
            }

            // A phone's surface is the whole screen: a window of the display's size (full screen
            // would switch the display's mode, which a virtual display cannot do).
            var graphics = (GraphicsDeviceManager)JalviNo.Instance.Services.GetService(typeof(IGraphicsDeviceManager));
            graphics.IsFullScreen = false;
            graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            JalviNo.Instance.Components.Insert(0, new TouchSurface(JalviNo.Instance));
            JalviNo.Instance.Run();

            Instrumentation.CallActivityOnPause(activity);
            Instrumentation.CallActivityOnStop(activity);
            Instrumentation.CallActivityOnDestroy(activity);
        }

        /// <summary>
        /// The key=value arguments after the option, up to the next option; null when the option
        /// is not given. A value may hold '=' itself (a URL).
        /// </summary>
        static List<KeyValuePair<string, string>> Pairs(string[] args, string option)
        {
            int start = System.Array.IndexOf(args, option);
            if (start < 0)
                return null;
            var pairs = new List<KeyValuePair<string, string>>();
            for (int i = start + 1; i < args.Length && !args[i].StartsWith("--"); i++)
            {
                int split = args[i].IndexOf('=');
                if (split > 0)
                    pairs.Add(new KeyValuePair<string, string>(args[i].Substring(0, split), args[i].Substring(split + 1)));
            }
            return pairs;
        }
    }
}
