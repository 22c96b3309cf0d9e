/*
 * Stands in for Mono.Android: the Android and Java types that generated Java bindings name, with
 * the base types of Mono.Android's bindings (shortened to Java.Lang.Object where the chain between
 * is not used). Other stand-in files add the members the app calls.
 */
using System;
using Android.Runtime;

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
    }
}

namespace Java.Util.Concurrent
{
    public partial interface IExecutorService : IJavaObject
    {
    }
}

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
    }

    public partial class ContentValues : Java.Lang.Object
    {
    }

    public partial interface IDialogInterfaceOnClickListener : IJavaObject
    {
    }
}

namespace Android.App
{
    public partial class Activity : Android.Content.Context
    {
        public Activity()
        {
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
        {
            SetHandle(javaReference, transfer);
        }
    }
}

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.Util
{
    public partial class Pair : Java.Lang.Object
    {
    }
}

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
    }
}

namespace Android.Webkit
{
    public partial class WebView : Android.Views.View
    {
    }
}

namespace Org.Json
{
    /// <summary>
    /// Keeps the namespace, which bindings import without using a type from it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
