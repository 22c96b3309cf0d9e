using System;
using Android.Runtime;
using Java.Lang;

namespace Com.Zenteza.Warren.Utility
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Scheduler']"
    [global::Android.Runtime.Register("com/zenteza/warren/utility/Scheduler", "", "Com.Zenteza.Warren.Utility.ISchedulerInvoker")]
    public interface IScheduler : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Scheduler']/method[@name='cancel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("cancel", "(Ljava/lang/String;)V", "GetCancel_Ljava_lang_String_Handler:Com.Zenteza.Warren.Utility.ISchedulerInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Cancel(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Scheduler']/method[@name='cancelAll' and count(parameter)=0]"
        [Register("cancelAll", "()V", "GetCancelAllHandler:Com.Zenteza.Warren.Utility.ISchedulerInvoker, Draronor.Advertising.Zenteza.Binding")]
        void CancelAll();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Scheduler']/method[@name='schedule' and count(parameter)=3 and parameter[1][@type='java.lang.Runnable'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long']]"
        [Register("schedule", "(Ljava/lang/Runnable;Ljava/lang/String;J)V", "GetSchedule_Ljava_lang_Runnable_Ljava_lang_String_JHandler:Com.Zenteza.Warren.Utility.ISchedulerInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Schedule(Java.Lang.IRunnable p0, string p1, long p2);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='Scheduler']/method[@name='schedule' and count(parameter)=2 and parameter[1][@type='java.lang.Runnable'] and parameter[2][@type='long']]"
        [Register("schedule", "(Ljava/lang/Runnable;J)V", "GetSchedule_Ljava_lang_Runnable_JHandler:Com.Zenteza.Warren.Utility.ISchedulerInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Schedule(Java.Lang.IRunnable p0, long p1);
    }
}
