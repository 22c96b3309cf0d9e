/*
 * Stands in for Android launching the app: it creates MainActivity as a launcher tap does, takes it
 * through OnCreate, OnStart and OnResume, runs the game in a window (the GL surface Android would
 * drive) and, when the window closes, takes the activity through OnPause, OnStop and OnDestroy.
 */
using Android.App;
using Draronor;
using SimpleWordSearch;

namespace AndroidHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var activity = new MainActivity();
            Instrumentation.CallActivityOnCreate(activity, null);
            Instrumentation.CallActivityOnStart(activity);
            Instrumentation.CallActivityOnResume(activity);

            JalviNo.Instance.Run();

            Instrumentation.CallActivityOnPause(activity);
            Instrumentation.CallActivityOnStop(activity);
            Instrumentation.CallActivityOnDestroy(activity);
        }
    }
}
