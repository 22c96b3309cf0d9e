/*
 * Stands in for the parts of Mono.Android's Android.Runtime that the app itself calls (not the
 * JNI plumbing): the unhandled-exception event of the Android runtime, the attribute generated
 * enums carry, and the resource-id fix-up that Resource.Designer.cs runs.
 */
using System;

namespace Android.Runtime
{
    public static partial class AndroidEnvironment
    {
        /// <summary>
        /// Raised on a phone for an exception that reaches a Java-to-managed boundary; no such
        /// boundary exists here, so it is never raised.
        /// </summary>
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;
    }

    public partial class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception e)
        {
            Exception = e;
        }

        public Exception Exception { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property | AttributeTargets.Field)]
    public partial class GeneratedEnumAttribute : Attribute
    {
    }

    public static partial class ResourceIdManager
    {
        /// <summary>
        /// On a phone this copies the ids of library resources into the app's Resource class; no
        /// library brings resources here, so there is nothing to copy.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}
