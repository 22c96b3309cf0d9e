/*
 * Stands in for looking at a phone's screen: the children of a view group (ViewGroup.ChildCount
 * and GetChildAt, as on Android), the view an alert dialog shows, and when an alarm set through
 * AlarmManager is due, so that code (a test) can fill in a dialog's fields and see the next alarm.
 */
using System.Collections.Generic;
using Android.Views;

namespace Android.Views
{
    public partial class ViewGroup
    {
        public int ChildCount
        {
            get { return children.Count; }
        }

        public View GetChildAt(int index)
        {
            return children[index];
        }
    }
}

namespace Android.App
{
    public partial class AlertDialog
    {
        /// <summary>
        /// The view given to the builder's SetView; null when none was set.
        /// </summary>
        public View View { get; private set; }
    }

    public partial class AlarmManager
    {
        readonly Dictionary<PendingIntent, long> triggerTimes = new Dictionary<PendingIntent, long>();

        /// <summary>
        /// When the alarm set for the PendingIntent is due, on the SystemClock.ElapsedRealtime
        /// clock; null when none is pending (never set, cancelled or fired).
        /// </summary>
        public long? GetTriggerAtMillis(PendingIntent operation)
        {
            lock (alarms)
            {
                return alarms.ContainsKey(operation) ? triggerTimes[operation] : null;
            }
        }
    }
}
