using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Text;
using Android.Widget;
using Draronor;
using Draronor.PushNotifications;
using Firebase.Messaging;
using SimpleWordSearch;

namespace WordSearch.Tests.App
{
    // The reminder reads the default preferences and MainActivity.Current, and the push tests use
    // the game, so these run with the other app-data tests.
    [Collection(AppDataCollection.Name)]
    public class NotificationsTests
    {
        [Fact]
        public void APushMessageBecomesANotificationWhoseTapCarriesTheMessageData()
        {
            Bundle data = new Bundle();
            data.PutString("lorvivioTitle", "New puzzles");
            data.PutString("lorvivioBody", "Ten new themes are waiting");
            data.PutString("rsgPromoId", "promo-7");

            string printed = Printed.During(() => new DraronorFirebaseMessageReciever().OnMessageReceived(new RemoteMessage(data)));

            Assert.Matches("\\[Notification\\] #\\d+ title=\"New puzzles\" text=\"Ten new themes are waiting\" extras=Bundle\\[\\{.*rsgPromoId=promo-7", printed);
        }

        // Firebase's token refresh, as the host plays it at each start: the app registers the
        // token with the ad service, which its worker does once the session has started.
        [Fact]
        public void ARefreshedTokenIsRegisteredWithTheAdService()
        {
            string printed = Printed.During(() => new DraronorFirebaseIIDService().OnTokenRefresh());
            string token = Regex.Match(printed, "OnTokenRefresh: (\\S+)").Groups[1].Value;

            GameTestHost.Run(game => game.StepUntil(() => AdServer.Shared.Received("PUT /adservice/push/register", "\ntoken:" + token) != null, TimeSpan.FromMinutes(10)));
        }

        // A tap on a promotion push brings its intent to the running game, a single task, through
        // OnNewIntent: the store opens at the push's address, and the click is reported to the ad
        // service.
        [Fact]
        public void TappingAPromotionPushOpensTheStoreAndLogsTheClick()
        {
            GameTestHost.Run(game =>
            {
                Intent tap = new Intent(game.Activity, typeof(MainActivity));
                tap.PutExtra("rsgPromoEnbl", "true");
                tap.PutExtra("rsgPromoId", "promo-42");
                tap.PutExtra("rsgClickAction", "market://details?id=com.example.other");
                MethodInfo onNewIntent = typeof(Activity).GetMethod("OnNewIntent", BindingFlags.Instance | BindingFlags.NonPublic);

                string printed = Printed.During(() => onNewIntent.Invoke(game.Activity, new object[] { tap }));

                Assert.Contains("[StartActivity] Intent { act=android.intent.action.VIEW dat=market://details?id=com.example.other", printed);
                game.StepUntil(() => AdServer.Shared.Received("GET /adservice/push/log", "action=click&promo=promo-42") != null, TimeSpan.FromMinutes(10));
            });
        }

        private static void SetCurrent(MainActivity activity)
        {
            typeof(MainActivity).GetProperty(nameof(MainActivity.Current)).SetValue(null, activity);
        }

        [Fact]
        public void TheReminderIsSkippedWhileTheGameIsOnScreenAndIsSetAgainEachTime()
        {
            Context context = Application.Context;
            // Without the texts the game stores (as at boot) the receiver's own are shown.
            PreferenceManager.GetDefaultSharedPreferences(context).Edit().Remove("title").Remove("content").Commit();
            Intent broadcast = new Intent(context, typeof(global::LocalReminderReceiver));
            MainActivity previous = MainActivity.Current;
            MainActivity game = new MainActivity();
            SetCurrent(game);
            try
            {
                // The game is on screen.
                Instrumentation.CallActivityOnResume(game);
                string printed = Printed.During(() => new global::LocalReminderReceiver().OnReceive(context, broadcast));

                Assert.DoesNotContain("[Notification]", printed);
                Assert.Matches("\\[AlarmManager\\] set in (64799|64800) s", printed);

                // The game is not running.
                SetCurrent(null);
                printed = Printed.During(() => new global::LocalReminderReceiver().OnReceive(context, broadcast));

                Assert.Contains("title=\"Word Search\" text=\"Your Daily Puzzle is Available\"", printed);
                Assert.Matches("\\[AlarmManager\\] set in (64799|64800) s", printed);
            }
            finally
            {
                SetCurrent(previous);
            }
        }

        // The dialog's fields, as the input dialog keeps them: a label and a text field a row.
        [Fact]
        public void TheInputDialogShowsItsFieldsAndHides()
        {
            InputDialog dialog = new AndroidPlatformHelper(new MainActivity(), null).CreateInputDialog();
            dialog.Title = "Sign in";
            dialog.PositiveButtonLabel = "OK";
            dialog.NegativeButtonLabel = "Cancel";
            dialog.AddPlainInput("Name");
            dialog.AddSecretInput("Password");
            dialog.SetInputValue(0, "ann");

            string printed = Printed.During(dialog.Show);

            Assert.Contains("[AlertDialog] Sign in [Positive: OK] [Negative: Cancel]", printed);
            Assert.True(dialog.Visible);
            List<EditText> fields = (List<EditText>)typeof(AndroidInputDialog).GetField("inputEditTexts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
            Assert.Equal("ann", fields[0].Text);
            Assert.Equal(InputTypes.ClassText, fields[0].InputType);
            Assert.Equal(InputTypes.ClassText | InputTypes.TextVariationPassword, fields[1].InputType);

            printed = Printed.During(dialog.Hide);

            Assert.Contains("[AlertDialog] Sign in dismissed", printed);
            Assert.False(dialog.Visible);
        }

        // The handler the start installs for an exception nothing caught (ExceptionCatcher keeps
        // it private); raising through it as the runtime does.
        [Fact]
        public void AnUnhandledExceptionIsShownInAToastAndThrownAgain()
        {
            MethodInfo handler = typeof(ExceptionCatcher).GetMethod("LORVIVIOHandleExceptions", BindingFlags.NonPublic | BindingFlags.Static);
            InvalidOperationException crash = new InvalidOperationException("crash");
            TargetInvocationException thrown = null;

            string printed = Printed.During(() => thrown = Assert.Throws<TargetInvocationException>(() => handler.Invoke(null, new object[] { null, new UnhandledExceptionEventArgs(crash, true) })));

            Assert.Same(crash, thrown.InnerException);
            Assert.Contains("[Toast] Error happened, sorry, we will do our best to try and fix it!", printed);
        }
    }
}
