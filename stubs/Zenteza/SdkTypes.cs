/*
 * Stands in for the Zenteza ad SDK classes that the binding names in signatures but does not bind
 * itself. Nothing here is called on the desktop: they are the types only, plus the event plumbing
 * that AdActivity's Error and Next events are built on.
 */
using System;
using Android.Runtime;
using Com.Zenteza.Warren.Error;

namespace Com.Zenteza.Warren
{
    [Register("com/zenteza/warren/AdLoader", DoNotGenerateAcw = true)]
    public partial class AdLoader : Java.Lang.Object
    {
    }

    [Register("com/zenteza/warren/ZentezaApiClient", DoNotGenerateAcw = true)]
    public partial class ZentezaApiClient : Java.Lang.Object
    {
    }
}

namespace Com.Zenteza.Warren.Persistence
{
    [Register("com/zenteza/warren/persistence/Repository", DoNotGenerateAcw = true)]
    public partial class Repository : Java.Lang.Object
    {
    }

    [Register("com/zenteza/warren/persistence/CacheManager", DoNotGenerateAcw = true)]
    public partial class CacheManager : Java.Lang.Object
    {
    }
}

namespace Com.Zenteza.Warren.Log
{
    [Register("com/zenteza/warren/log/LogManager", DoNotGenerateAcw = true)]
    public partial class LogManager : Java.Lang.Object
    {
    }
}

namespace Com.Zenteza.Warren.Model
{
    [Register("com/zenteza/warren/model/Report", DoNotGenerateAcw = true)]
    public partial class Report : Java.Lang.Object
    {
    }

    [Register("com/zenteza/warren/model/Placement", DoNotGenerateAcw = true)]
    public partial class Placement : Java.Lang.Object
    {
    }
}

namespace Com.Zenteza.Warren.Utility
{
    [Register("com/zenteza/warren/utility/ActivityManager", DoNotGenerateAcw = true)]
    public partial class ActivityManager : Java.Lang.Object
    {
        [Register("com/zenteza/warren/utility/ActivityManager$LeftApplicationCallback", "", "")]
        public partial interface ILeftApplicationCallback : IJavaObject
        {
        }
    }
}

namespace Com.Zenteza.Warren.Tasks
{
    public partial class AnalyticsJob
    {
        [Register("com/zenteza/warren/tasks/AnalyticsJob$Action", "", "Com.Zenteza.Warren.Tasks.AnalyticsJob/IActionInvoker")]
        public partial interface IAction : IJavaObject
        {
            Java.Lang.Class AnnotationType();
        }
    }
}

namespace Com.Zenteza.Warren.UI
{
    [Register("com/zenteza/warren/ui/JavascriptBridge", DoNotGenerateAcw = true)]
    public partial class JavascriptBridge : Java.Lang.Object
    {
        [Register("com/zenteza/warren/ui/JavascriptBridge$MraidHandler", "", "")]
        public partial interface IMraidHandler : IJavaObject
        {
            void OnMraidAction(string p0);
        }
    }
}

namespace Com.Zenteza.Warren.UI.View
{
    [Register("com/zenteza/warren/ui/view/FullAdWidget", DoNotGenerateAcw = true)]
    public partial class FullAdWidget : Java.Lang.Object
    {
    }
}

namespace Com.Zenteza.Warren.UI.Contract
{
    [Register("com/zenteza/warren/ui/contract/WebAdContract", "", "Com.Zenteza.Warren.UI.Contract.IWebAdContractInvoker")]
    public partial interface IWebAdContract : IJavaObject
    {
    }

    public partial class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(ZentezaException p0, string p1)
        {
            P0 = p0;
            P1 = p1;
        }

        public ZentezaException P0 { get; }
        public string P1 { get; }
    }

    public partial class NextEventArgs : EventArgs
    {
        public NextEventArgs(string p0, string p1, string p2)
        {
            P0 = p0;
            P1 = p1;
            P2 = p2;
        }

        public string P0 { get; }
        public string P1 { get; }
        public string P2 { get; }
    }

    /// <summary>
    /// Turns the presenter's listener calls into the events of the object that made it.
    /// </summary>
    public sealed partial class IAdContractAdvertisementPresenterEventListenerImplementor : Java.Lang.Object, IAdContractAdvertisementPresenterEventListener
    {
        readonly object sender;

        public EventHandler<ErrorEventArgs> OnErrorHandler;
        public EventHandler<NextEventArgs> OnNextHandler;

        /// <summary>
        /// The stub sets only the sender and creates no Java-side instance, unlike a
        /// Xamarin.Android generated listener implementor, whose constructor creates a matching
        /// Java object through JNIEnv so the Java SDK can call back into it.
        /// </summary>
        public IAdContractAdvertisementPresenterEventListenerImplementor(object sender)
        {
            this.sender = sender;
        }

        public void OnError(ZentezaException p0, string p1)
        {
            OnErrorHandler?.Invoke(sender, new ErrorEventArgs(p0, p1));
        }

        public void OnNext(string p0, string p1, string p2)
        {
            OnNextHandler?.Invoke(sender, new NextEventArgs(p0, p1, p2));
        }

        internal static bool __IsEmpty(IAdContractAdvertisementPresenterEventListenerImplementor value)
        {
            return value.OnErrorHandler == null && value.OnNextHandler == null;
        }
    }
}
