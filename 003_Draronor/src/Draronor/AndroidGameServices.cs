/*
 * Adds empty lifecycle callbacks on top of BaseAndroidGameServices, so destroy, new-intent, pause
 * and resume events change nothing; all sign-in and save work comes from the base class.
 */
using Android.App;
using Android.Content;

namespace Draronor
{
    public class AndroidGameServices : BaseAndroidGameServices, IFullLifecycleListener, ILifecycleListener
    {
        public AndroidGameServices(Activity activity) : base(activity)
        {
        }

        public void OnDestroy()
        {
        }

        public void OnNewIntent(Intent intent)
        {
        }

        public void OnPause()
        {
        }

        public void OnResume()
        {
        }
    }
}
