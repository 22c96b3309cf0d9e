/*
 * Stands in for Mono.Android's Android.App: the Activity lifecycle (driven by the host through
 * Instrumentation, as Android's framework drives it) with the application-wide lifecycle
 * callbacks, the process-wide Application context, services, the manifest attributes, alert
 * dialogs (printed), and AlarmManager, which fires a receiver's broadcast within the process when
 * the alarm is due.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public partial class Activity
    {
        View contentView;

        /// <summary>
        /// The intent that started the activity.
        /// </summary>
        public virtual Intent Intent { get; set; }

        public Application Application
        {
            get { return global::Android.App.Application.Instance; }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
            Application.DispatchActivityCreated(this, savedInstanceState);
        }

        protected virtual void OnStart()
        {
            Application.DispatchActivityStarted(this);
        }

        protected virtual void OnResume()
        {
            Application.DispatchActivityResumed(this);
        }

        protected virtual void OnPause()
        {
            Application.DispatchActivityPaused(this);
        }

        protected virtual void OnStop()
        {
            Application.DispatchActivityStopped(this);
        }

        protected virtual void OnDestroy()
        {
            Application.DispatchActivityDestroyed(this);
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
        }

        public virtual void SetContentView(View view)
        {
            contentView = view;
        }

        /// <summary>
        /// Runs the action at once on the calling thread.
        /// </summary>
        public void RunOnUiThread(Action action)
        {
            action();
        }

        /// <summary>
        /// Prints a line; the host, which plays the system, ends the activity when the game
        /// exits.
        /// </summary>
        public virtual void Finish()
        {
            AppData.Print("Activity", GetType().Name + " finish");
        }

        /// <summary>
        /// Prints the intent. An intent that another app's activity answers (such as a sign-in
        /// screen) gets its answer at once, delivered to OnActivityResult.
        /// </summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            AppData.Print("StartActivityForResult", intent + " requestCode=" + requestCode);
            if (intent.ResultActivity != null)
            {
                Intent data = intent.ResultActivity();
                OnActivityResult(requestCode, data != null ? Result.Ok : Result.Canceled, data);
            }
        }

        internal void PerformCreate(Bundle icicle)
        {
            OnCreate(icicle);
        }

        internal void PerformStart()
        {
            OnStart();
        }

        internal void PerformResume()
        {
            OnResume();
        }

        internal void PerformPause()
        {
            OnPause();
        }

        internal void PerformStop()
        {
            OnStop();
        }

        internal void PerformDestroy()
        {
            OnDestroy();
        }
    }

    /// <summary>
    /// What Android's framework uses to call an activity's lifecycle methods; the host calls them
    /// through it in the order a phone does (static here: the host keeps no instance).
    /// </summary>
    public static partial class Instrumentation
    {
        public static void CallActivityOnCreate(Activity activity, Bundle icicle)
        {
            AppData.Print("Activity", "OnCreate " + activity.GetType().Name);
            activity.PerformCreate(icicle);
        }

        public static void CallActivityOnStart(Activity activity)
        {
            AppData.Print("Activity", "OnStart " + activity.GetType().Name);
            activity.PerformStart();
        }

        public static void CallActivityOnResume(Activity activity)
        {
            AppData.Print("Activity", "OnResume " + activity.GetType().Name);
            activity.PerformResume();
        }

        public static void CallActivityOnPause(Activity activity)
        {
            AppData.Print("Activity", "OnPause " + activity.GetType().Name);
            activity.PerformPause();
        }

        public static void CallActivityOnStop(Activity activity)
        {
            AppData.Print("Activity", "OnStop " + activity.GetType().Name);
            activity.PerformStop();
        }

        public static void CallActivityOnDestroy(Activity activity)
        {
            AppData.Print("Activity", "OnDestroy " + activity.GetType().Name);
            activity.PerformDestroy();
        }
    }

    /// <summary>
    /// The one application object of the process; it is the application context.
    /// </summary>
    public partial class Application : Context
    {
        static readonly Application instance = new Application();

        readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public static Context Context
        {
            get { return instance; }
        }

        internal static Application Instance
        {
            get { return instance; }
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (callbacks)
            {
                callbacks.Add(callback);
            }
        }

        IActivityLifecycleCallbacks[] Callbacks()
        {
            lock (callbacks)
            {
                return callbacks.ToArray();
            }
        }

        internal void DispatchActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            foreach (IActivityLifecycleCallbacks callback in Callbacks())
                callback.OnActivityCreated(activity, savedInstanceState);
        }

        internal void DispatchActivityStarted(Activity activity)
        {
            foreach (IActivityLifecycleCallbacks callback in Callbacks())
                callback.OnActivityStarted(activity);
        }

        internal void DispatchActivityResumed(Activity activity)
        {
            foreach (IActivityLifecycleCallbacks callback in Callbacks())
                callback.OnActivityResumed(activity);
        }

        internal void DispatchActivityPaused(Activity activity)
        {
            foreach (IActivityLifecycleCallbacks callback in Callbacks())
                callback.OnActivityPaused(activity);
        }

        internal void DispatchActivityStopped(Activity activity)
        {
            foreach (IActivityLifecycleCallbacks callback in Callbacks())
                callback.OnActivityStopped(activity);
        }

        internal void DispatchActivityDestroyed(Activity activity)
        {
            foreach (IActivityLifecycleCallbacks callback in Callbacks())
                callback.OnActivityDestroyed(activity);
        }

        public partial interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            void OnActivityDestroyed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Bundle outState);

            void OnActivityStarted(Activity activity);

            void OnActivityStopped(Activity activity);
        }
    }

    public abstract partial class Service : Context
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool AlwaysRetainTaskState { get; set; }

        public bool ResizeableActivity { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    /// <summary>
    /// There is no screen here: a dialog prints its title and buttons when shown and a line when
    /// dismissed.
    /// </summary>
    public partial class AlertDialog : Java.Lang.Object
    {
        readonly string title;

        AlertDialog(string title)
        {
            this.title = title;
        }

        public void Dismiss()
        {
            AppData.Print("AlertDialog", title + " dismissed");
        }

        public partial class Builder : Java.Lang.Object
        {
            string title;
            string buttons = "";

            public Builder(Context context)
            {
            }

            public Builder SetCancelable(bool cancelable)
            {
                return this;
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons += " [Positive: " + text + "]";
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons += " [Negative: " + text + "]";
                return this;
            }

            public Builder SetView(View view)
            {
                return this;
            }

            public AlertDialog Show()
            {
                AppData.Print("AlertDialog", title + buttons);
                return new AlertDialog(title);
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x08000000,
    }

    public partial class PendingIntent : Java.Lang.Object
    {
        static readonly List<PendingIntent> broadcasts = new List<PendingIntent>();

        readonly Context context;
        readonly int requestCode;
        Intent intent;

        PendingIntent(Context context, int requestCode, Intent intent)
        {
            this.context = context;
            this.requestCode = requestCode;
            this.intent = intent;
        }

        /// <summary>
        /// As on a phone, the same request code and an equal intent give the same PendingIntent;
        /// UpdateCurrent puts the new intent's extras in it.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (broadcasts)
            {
                foreach (PendingIntent existing in broadcasts)
                {
                    if (existing.requestCode == requestCode && existing.intent.FilterEquals(intent))
                    {
                        if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                            existing.intent = intent;
                        return existing;
                    }
                }
                PendingIntent pendingIntent = new PendingIntent(context, requestCode, intent);
                broadcasts.Add(pendingIntent);
                return pendingIntent;
            }
        }

        internal Intent Intent
        {
            get { return intent; }
        }

        /// <summary>
        /// Delivers the broadcast: the receiver the intent names is created and gets OnReceive.
        /// </summary>
        internal void SendBroadcast()
        {
            BroadcastReceiver receiver = (BroadcastReceiver)Activator.CreateInstance(intent.ComponentType);
            receiver.OnReceive(context.ApplicationContext, intent);
        }
    }

    public enum AlarmType
    {
        ElapsedRealtime = 3,
    }

    /// <summary>
    /// Keeps alarms within the process: when one is due, its PendingIntent's broadcast is sent on
    /// a pool thread. Alarms end with the process.
    /// </summary>
    public partial class AlarmManager : Java.Lang.Object
    {
        static readonly AlarmManager instance = new AlarmManager();

        readonly Dictionary<PendingIntent, Timer> alarms = new Dictionary<PendingIntent, Timer>();

        AlarmManager()
        {
        }

        public static AlarmManager FromContext(Context context)
        {
            return instance;
        }

        /// <summary>
        /// triggerAtMillis is on the SystemClock.ElapsedRealtime clock; an alarm set for the same
        /// PendingIntent replaces the earlier one.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            // A Timer waits at most 0xfffffffe ms (about 49 days).
            long delay = Math.Clamp(triggerAtMillis - SystemClock.ElapsedRealtime(), 0L, 0xfffffffeL);
            lock (alarms)
            {
                Cancel(operation);
                Timer timer = null;
                timer = new Timer(_ => Fire(operation, timer));
                alarms[operation] = timer;
                timer.Change(delay, Timeout.Infinite);
            }
            AppData.Print("AlarmManager", "set in " + (delay / 1000) + " s: " + operation.Intent);
        }

        public void Cancel(PendingIntent operation)
        {
            lock (alarms)
            {
                Timer timer;
                if (alarms.TryGetValue(operation, out timer))
                {
                    alarms.Remove(operation);
                    timer.Dispose();
                }
            }
        }

        void Fire(PendingIntent operation, Timer timer)
        {
            lock (alarms)
            {
                Timer current;
                if (!alarms.TryGetValue(operation, out current) || current != timer)
                    return;
                alarms.Remove(operation);
                timer.Dispose();
            }
            AppData.Print("AlarmManager", "fired: " + operation.Intent);
            operation.SendBroadcast();
        }
    }
}
