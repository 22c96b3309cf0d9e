/*
 * Base class whose virtual callbacks cover each activity lifecycle event and do nothing here.
 * Subclasses override only the events they care about, and the Activity argument identifies which
 * activity changed state.
 */
using Android.App;
using Android.OS;

namespace Draronor
{
    public class IRSGActivityGlobalLifecycleListener
    {
        public virtual void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        public virtual void OnActivityDestroyed(Activity activity)
        {
        }

        public virtual void OnActivityPaused(Activity activity)
        {
        }

        public virtual void OnActivityResumed(Activity activity)
        {
        }

        public virtual void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public virtual void OnActivityStarted(Activity activity)
        {
        }

        public virtual void OnActivityStopped(Activity activity)
        {
        }
    }
}
