/*
 * Installs crash reporting for three sources of unhandled errors: AppDomain, the Android runtime
 * and unobserved task exceptions. Each handler writes a blocking log entry, shows a long toast
 * with a fixed apology on a worker thread, and then throws the exception again so normal crash
 * handling continues. If hooking the handlers fails, a toast describes the error instead.
 */
using System;
using Android.Widget;
using Android.Content;
using Android.Runtime;
using Draronor;
using Android.OS;
using Android.App;
using System.Threading.Tasks;
using Dalmelor;

namespace Draronor
{
    public static class ExceptionCatcher
    {
        /// <summary>
        /// Context for the toasts; set before the handlers are attached.
        /// </summary>
        private static Activity _crashReporterAppActivity;

        /// <summary>
        /// Shown to the user for all three kinds of errors.
        /// </summary>
        private const string ErrorMsg = "Error happened, sorry, we will do our best to try and fix it!";

        public static void InitializeCrashReporting(string appName, Activity activity)
        {
            try
            {
                Dalmelor.FenleRex.EnableLoggingExceptionsToServer(appName, true);
                _crashReporterAppActivity = activity;
                AppDomain.CurrentDomain.UnhandledException += LORVIVIOHandleExceptions;
                AndroidEnvironment.UnhandledExceptionRaiser += LORVIVIOHandleAndroidException;
                TaskScheduler.UnobservedTaskException += LORVIVIOHandleTaskSchedulerException;
            }
            catch(Exception e)
            {
                // Called directly on the current thread, not through ShowMessage.
                ShowMessageAction("Fail init LORVIVIO Crash reporter: " + e);
            }
        }

        static void LORVIVIOHandleAndroidException(object sender, RaiseThrowableEventArgs e)
        {
            var finalMsg = e + ": " + e.Exception;
            // Logged with a blocking call so the entry is written before the rethrow below.
            DraronorEventLogger.LogBlocking(nameof(LORVIVIOHandleAndroidException), finalMsg);
            ShowMessage(ErrorMsg);
            
            rethrowException(e.Exception);
        }
        
        static void LORVIVIOHandleExceptions(object sender, UnhandledExceptionEventArgs e)
        {
            var finalMsg = e.ToString();
            DraronorEventLogger.LogBlocking(nameof(LORVIVIOHandleExceptions), finalMsg);
            ShowMessage(ErrorMsg);
            
            rethrowException((Exception)e.ExceptionObject);
        }

        static void LORVIVIOHandleTaskSchedulerException(object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
        {
            var finalMsg = unobservedTaskExceptionEventArgs + ": " + unobservedTaskExceptionEventArgs.Exception;
            DraronorEventLogger.LogBlocking(nameof(LORVIVIOHandleTaskSchedulerException), finalMsg);
            ShowMessage(ErrorMsg);

            rethrowException(unobservedTaskExceptionEventArgs.Exception);
        }

        static void rethrowException(Exception e)
        {
            throw e;
        }

        static void ShowMessage(string text)
        {
            try
            {
                // The toast runs on a separate task whose message loop does not return, so the
                // handler waits 3 s for it, the time the toast is seen; any failure is swallowed.
                var t = new System.Threading.Tasks.Task(() =>
                {
                    ShowMessageAction(text);
                });
                t.Start();
                t.Wait(3000);
            }
            catch(Exception e)
            {
                //nothing to do..
            }
        }

        static void ShowMessageAction(string text)
        {
            try
            {

                // Prepare gives the worker thread a message loop, which Toast needs on a thread
                // without one; any failure is ignored.
                Looper.Prepare();
                Toast.MakeText(_crashReporterAppActivity, text, ToastLength.Long).Show();

                Looper.Loop();
            }
            catch (Exception e)
            {
                //ignore
            }
        }
    }
}
