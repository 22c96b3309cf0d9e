/*
 * Stands in for Mono.Android's Java.Lang peer types (Object, Throwable and the few others that
 * generated bindings name). A peer here is a plain managed object: its handle is whatever it was
 * given (zero when nothing is behind it) and no Java object stands behind it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        IntPtr handle;

        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected virtual Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// No managed peer is ever registered for a Java handle here, so there is nothing to find.
        /// </summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer)
            where T : class, IJavaObject
        {
            return null;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
            where T : class, IJavaObject
        {
            return null;
        }
    }

    public partial class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));
        IntPtr handle;

        public Throwable(string message)
            : base(message)
        {
        }

        public Throwable(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle
        {
            get { return handle; }
        }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected virtual Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        public virtual Throwable Cause
        {
            get { return InnerException as Throwable; }
        }

        public virtual string LocalizedMessage
        {
            get { return Message; }
        }

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            handle = value;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            handle = IntPtr.Zero;
        }
    }

    public partial class Exception : Throwable
    {
        protected Exception(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }

    public partial class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
    }

    public partial class Class : Object
    {
    }

    public partial class Integer : Object
    {
    }

    public partial interface IRunnable : IJavaObject
    {
    }
}

namespace Java.Lang.Reflect
{
    /// <summary>
    /// Keeps the namespace, which bindings import without using a type from it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
