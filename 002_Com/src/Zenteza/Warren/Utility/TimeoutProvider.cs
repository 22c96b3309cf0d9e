/*
 * Wraps a Java interface that has a single getTimeout() method returning a long. ITimeoutProvider
 * is the managed contract, and ITimeoutProviderInvoker wraps a Java object, calling getTimeout
 * through a method ID cached per instance. GetGetTimeoutHandler and n_GetTimeout let Java read
 * Timeout from a managed implementation. The invoker holds a global reference to the object's
 * class from construction until Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Utility
{
	[Register ("com/zenteza/warren/utility/TimeoutProvider", "", "Com.Zenteza.Warren.Utility.ITimeoutProviderInvoker")]
	public interface ITimeoutProvider : IJavaObject, IDisposable, IJavaPeerable
	{
		long Timeout {
			// The getter is bound to Java's getTimeout with signature "()J", so the Java long maps
			// to a C# long.
			[Register ("getTimeout", "()J", "GetGetTimeoutHandler:Com.Zenteza.Warren.Utility.ITimeoutProviderInvoker, Draronor.Advertising.Zenteza.Binding")]
			get;
		}
	}

	[Register ("com/zenteza/warren/utility/TimeoutProvider", DoNotGenerateAcw = true)]
	internal class ITimeoutProviderInvoker : Java.Lang.Object, ITimeoutProvider
	{
		/// <summary>
		/// This is keyed to the interface's Java name, for the instance check in Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/utility/TimeoutProvider", typeof (ITimeoutProviderInvoker));

		/// <summary>
		/// class_ref and id_getTimeout are per instance, taken from the wrapped object's concrete
		/// class. cb_getTimeout is shared by every instance.
		/// </summary>
		IntPtr class_ref;
		static Delegate cb_getTimeout;
		IntPtr id_getTimeout;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static ITimeoutProvider GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ITimeoutProvider> (handle, transfer);
		}

		/// <summary>
		/// Any object that is not an instance of the interface is refused here with an
		/// InvalidCastException.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.utility.TimeoutProvider"));
			return handle;
		}

		/// <summary>
		/// The class reference is released and zeroed, so a second Dispose does nothing extra.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The local class reference is promoted to a global reference, so it stays valid until
		/// Dispose, and the local one is deleted.
		/// </summary>
		public ITimeoutProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate GetGetTimeoutHandler ()
		{
			if (cb_getTimeout == null)
				cb_getTimeout = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_J (n_GetTimeout));
			return cb_getTimeout;
		}

		static long n_GetTimeout (IntPtr jnienv, IntPtr native__this)
		{
			// The reference is borrowed, and the managed Timeout value is returned straight to
			// Java.
			var __this = Java.Lang.Object.GetObject<ITimeoutProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Timeout;
		}

		public long Timeout {
			get {
				// The first read looks up the method ID; later reads reuse it.
				if (id_getTimeout == IntPtr.Zero)
					id_getTimeout = JNIEnv.GetMethodID (class_ref, "getTimeout", "()J");
				return JNIEnv.CallLongMethod (Handle, id_getTimeout);
			}
		}
	}
}
