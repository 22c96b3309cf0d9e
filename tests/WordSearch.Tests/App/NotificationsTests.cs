using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Text;
using Android.Views;
using Android.Widget;
using Draronor;
using Draronor.PushNotifications;
using Firebase.Messaging;
using SimpleWordSearch;

namespace WordSearch.Tests.App
{
    // Notifications, dialogs and alarms are kept process-wide by the stand-in, and the reminder
    // reads the default preferences and MainActivity.Current, so these run with the other app-data
    // tests.
    [Collection(AppDataCollection.Name)]
    public class NotificationsTests
    {
        // The messaging service as Firebase makes it. A tap on its notification starts the activity
        // through the service's context, which keeps the intent here.
        private class TappedMessageReceiver : DraronorFirebaseMessageReciever
        {
            public Intent Started;

            public override void StartActivity(Intent intent)
            {
                Started = intent;
            }
        }

        [Fact]
        public void APushMessageBecomesANotificationWhoseTapOpensTheGameWithTheMessageData()
        {
            Bundle data = new Bundle();
            data.PutString("lorvivioTitle", "New puzzles");
            data.PutString("lorvivioBody", "Ten new themes are waiting");
            data.PutString("rsgPromoId", "promo-7");
            TappedMessageReceiver receiver = new TappedMessageReceiver();

            receiver.OnMessageReceived(new RemoteMessage(data));

            Notification notification = NotificationManager.Posted.Last();
            Assert.Equal("New puzzles", notification.Extras.GetString(Notification.ExtraTitle));
            Assert.Equal("Ten new themes are waiting", notification.Extras.GetString(Notification.ExtraText));

            notification.ContentIntent.Send();

            Assert.Contains("cmp=SimpleWordSearch.MainActivity", receiver.Started.ToString());
            Assert.Equal("promo-7", receiver.Started.GetStringExtra("rsgPromoId"));
        }

        private static void SetCurrent(MainActivity activity)
        {
            typeof(MainActivity).GetProperty(nameof(MainActivity.Current)).SetValue(null, activity);
        }

        private static void AssertDueIn18Hours(long? triggerAtMillis)
        {
            long expected = SystemClock.ElapsedRealtime() + (long)TimeSpan.FromHours(18).TotalMilliseconds;
            Assert.NotNull(triggerAtMillis);
            Assert.InRange(triggerAtMillis.Value, expected - 5000, expected);
        }

        [Fact]
        public void TheReminderIsSkippedWhileTheGameIsOnScreenAndIsSetAgainEachTime()
        {
            Context context = Application.Context;
            // Without the texts the game stores (as at boot) the receiver's own are shown.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove("title").Remove("content").Commit();
            Intent broadcast = new Intent(context, typeof(global::LocalReminderReceiver));
            PendingIntent reminder = PendingIntent.GetBroadcast(context, 0, broadcast, PendingIntentFlags.UpdateCurrent);
            AlarmManager alarms = AlarmManager.FromContext(context);
            MainActivity previous = MainActivity.Current;
            MainActivity game = new MainActivity();
            SetCurrent(game);
            try
            {
                // The game is on screen.
                Instrumentation.CallActivityOnResume(game);
                Notification lastBefore = NotificationManager.Posted.LastOrDefault();
                alarms.Cancel(reminder);

                new global::LocalReminderReceiver().OnReceive(context, broadcast);

                Assert.Same(lastBefore, NotificationManager.Posted.LastOrDefault());
                AssertDueIn18Hours(alarms.GetTriggerAtMillis(reminder));

                // The game is not running.
                SetCurrent(null);
                alarms.Cancel(reminder);

                new global::LocalReminderReceiver().OnReceive(context, broadcast);

                Notification shown = NotificationManager.Posted.Last();
                Assert.NotSame(lastBefore, shown);
                Assert.Equal("Word Search", shown.Extras.GetString(Notification.ExtraTitle));
                Assert.Equal("Your Daily Puzzle is Available", shown.Extras.GetString(Notification.ExtraText));
                AssertDueIn18Hours(alarms.GetTriggerAtMillis(reminder));
            }
            finally
            {
                SetCurrent(previous);
            }
        }

        private static InputDialog NameAndPasswordDialog()
        {
            InputDialog dialog = new AndroidPlatformHelper(new MainActivity(), null).CreateInputDialog();
            dialog.Title = "Sign in";
            dialog.PositiveButtonLabel = "OK";
            dialog.NegativeButtonLabel = "Cancel";
            dialog.AddPlainInput("Name");
            dialog.AddSecretInput("Password");
            return dialog;
        }

        // Each row of the dialog is a label and then the text field.
        private static EditText Field(AlertDialog shown, int row)
        {
            return (EditText)((ViewGroup)((ViewGroup)shown.View).GetChildAt(row)).GetChildAt(1);
        }

        [Fact]
        public void TheInputDialogGivesBackWhatWasTypedWhenAccepted()
        {
            InputDialog dialog = NameAndPasswordDialog();
            dialog.SetInputValue(0, "ann");
            bool accepted = false;
            dialog.OnAccepted += (sender, e) => accepted = true;

            dialog.Show();
            AlertDialog shown = AlertDialog.LastShown;
            Assert.Equal("ann", Field(shown, 0).Text);
            Assert.Equal(InputTypes.ClassText | InputTypes.TextVariationPassword, Field(shown, 1).InputType);
            Field(shown, 1).Text = "secret";
            shown.PerformClick(DialogButtonType.Positive);

            Assert.True(accepted);
            Assert.False(dialog.Visible);
            Assert.Equal("ann", dialog.GetInputValue(0));
            Assert.Equal("secret", dialog.GetInputValue(1));
        }

        [Fact]
        public void RejectingOrHidingTheInputDialogTakesItOffTheScreen()
        {
            InputDialog dialog = NameAndPasswordDialog();
            bool rejected = false;
            dialog.OnRejected += (sender, e) => rejected = true;

            dialog.Show();
            AlertDialog.LastShown.PerformClick(DialogButtonType.Negative);

            Assert.True(rejected);
            Assert.Null(AlertDialog.LastShown);

            dialog.Show();
            dialog.Hide();

            Assert.False(dialog.Visible);
            Assert.Null(AlertDialog.LastShown);
        }

        // The handler the start installs for an exception nothing caught (ExceptionCatcher keeps
        // it private); raising through it as the runtime does.
        [Fact]
        public void AnUnhandledExceptionIsShownInAToastAndThrownAgain()
        {
            MethodInfo handler = typeof(ExceptionCatcher).GetMethod("LORVIVIOHandleExceptions", BindingFlags.NonPublic | BindingFlags.Static);
            InvalidOperationException crash = new InvalidOperationException("crash");
            System.IO.TextWriter console = Console.Out;
            System.IO.StringWriter output = new System.IO.StringWriter();
            Console.SetOut(output);
            TargetInvocationException thrown;
            try
            {
                thrown = Assert.Throws<TargetInvocationException>(() => handler.Invoke(null, new object[] { null, new UnhandledExceptionEventArgs(crash, true) }));
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.Same(crash, thrown.InnerException);
            Assert.Contains("[Toast] Error happened, sorry, we will do our best to try and fix it!", output.ToString());
        }
    }
}
