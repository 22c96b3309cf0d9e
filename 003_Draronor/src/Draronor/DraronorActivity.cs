/*
 * Generic launcher activity base for a JalviNo game. OnCreate builds the layout the platform helper
 * draws its overlays into, makes the game, shows the layout and then runs Initialize, so the
 * subclass registers its services before OnStart. Lifecycle events are forwarded to the registered
 * listeners: OnResume, OnPause and OnDestroy to every one, the rest only to full listeners. The
 * launch intent and every new intent are handed to the push notification controller.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Draronor.PushNotifications;
using Microsoft.Xna.Framework;

namespace Draronor
{
    public class DraronorActivity<T> : AndroidGameActivity where T : JalviNo
    {
        private readonly List<ILifecycleListener> lifecycleListeners = new List<ILifecycleListener>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var layout = new RelativeLayout(this);
            // The JalviNo constructor initializes the platform helper, so it must exist first.
            JalviNo.PlatformHelper = new AndroidPlatformHelper(this, layout);
            T game = Activator.CreateInstance<T>();
            SetContentView(layout);
            ExceptionCatcher.InitializeCrashReporting(game.GameName, this);

            Initialize();
            PushNotificationController.Initialize(this, Intent);
        }

        /// <summary>
        /// Runs at the end of OnCreate, after the game exists and before OnStart.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        protected void EnableStrictModeInDebug()
        {
#if DEBUG
            StrictMode.SetThreadPolicy(new StrictMode.ThreadPolicy.Builder().DetectAll().PenaltyLog().Build());
            StrictMode.SetVmPolicy(new StrictMode.VmPolicy.Builder().DetectAll().PenaltyLog().Build());
#endif
        }

        protected void RegisterLifecycleListener(ILifecycleListener listener)
        {
            lifecycleListeners.Add(listener);
        }

        public void RegisterGlobalActivityLifecycleListener(IRSGActivityGlobalLifecycleListener listener)
        {
            Application.RegisterActivityLifecycleCallbacks(new GlobalLifecycleCallbacks(listener));
        }

        protected override void OnStart()
        {
            base.OnStart();
            ForEachFullListener(l => l.OnStart());
        }

        protected override void OnResume()
        {
            base.OnResume();
            lifecycleListeners.ForEach(l => l.OnResume());
        }

        protected override void OnPause()
        {
            base.OnPause();
            // The app may be ended while it is in the background, so the game is saved on leaving.
            AppSettingsManager.SaveSettings();
            lifecycleListeners.ForEach(l => l.OnPause());
        }

        protected override void OnStop()
        {
            base.OnStop();
            ForEachFullListener(l => l.OnStop());
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            lifecycleListeners.ForEach(l => l.OnDestroy());
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            ForEachFullListener(l => l.OnActivityResult(requestCode, resultCode, data));
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            PushNotificationController.CheckIfGameWasStartedByPushNotification(intent);
            ForEachFullListener(l => l.OnNewIntent(intent));
        }

        private void ForEachFullListener(Action<IFullLifecycleListener> action)
        {
            foreach (var listener in lifecycleListeners)
            {
                var full = listener as IFullLifecycleListener;
                if (full != null)
                    action(full);
            }
        }

        private class GlobalLifecycleCallbacks : Java.Lang.Object, Application.IActivityLifecycleCallbacks
        {
            private readonly IRSGActivityGlobalLifecycleListener listener;

            public GlobalLifecycleCallbacks(IRSGActivityGlobalLifecycleListener listener)
            {
                this.listener = listener;
            }

            public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
            {
                listener.OnActivityCreated(activity, savedInstanceState);
            }

            public void OnActivityDestroyed(Activity activity)
            {
                listener.OnActivityDestroyed(activity);
            }

            public void OnActivityPaused(Activity activity)
            {
                listener.OnActivityPaused(activity);
            }

            public void OnActivityResumed(Activity activity)
            {
                listener.OnActivityResumed(activity);
            }

            public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
            {
                listener.OnActivitySaveInstanceState(activity, outState);
            }

            public void OnActivityStarted(Activity activity)
            {
                listener.OnActivityStarted(activity);
            }

            public void OnActivityStopped(Activity activity)
            {
                listener.OnActivityStopped(activity);
            }
        }
    }
}
