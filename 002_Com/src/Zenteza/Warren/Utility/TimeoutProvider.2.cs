/*
 * Binds the Java TimeoutProvider interface, whose only member reports a timeout as a 64-bit
 * integer.
 */
using System;
using Android.Runtime;
using Com.Zenteza.Warren.Utility;
using Java.Util.Concurrent;
using Java.Lang;
using Android;
using Android.Content;
using Android.Webkit;

namespace Com.Zenteza.Warren.Utility
{
    //Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='TimeoutProvider']"
    [global::Android.Runtime.Register("com/zenteza/warren/utility/TimeoutProvider", "", "Com.Zenteza.Warren.Utility.ITimeoutProviderInvoker")]
    public interface ITimeoutProvider : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable
    {
        /// <summary>
        /// Bound to getTimeout with the signature ()J, where J is the JNI long, a signed 64-bit
        /// value that maps to C# long. The code does not state its unit.
        /// </summary>
        long Timeout
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.utility']/interface[@name='TimeoutProvider']/method[@name='getTimeout' and count(parameter)=0]"
            [Register("getTimeout", "()J", "GetGetTimeoutHandler:Com.Zenteza.Warren.Utility.ITimeoutProviderInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }
    }
}
