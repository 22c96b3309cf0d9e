/*
 * Exposes a Java scheduler interface to managed code and wraps any Java object that implements it.
 * Managed calls to Cancel, CancelAll and both Schedule overloads resolve the Java method ID on
 * first use and cache it per invoker. They then call through JNI on the wrapped handle, turning
 * strings into temporary Java strings that are deleted after the call. The static Get...Handler
 * and n_ pairs work the other way: Java calls a managed implementation, and raw handles are turned
 * back into managed strings and IRunnable peers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Utility
{
	/// <summary>
	/// The third Register argument names ISchedulerInvoker as the wrapper for Java objects that
	/// implement this interface.
	/// </summary>
	[Register ("com/zenteza/warren/utility/Scheduler", "", "Com.Zenteza.Warren.Utility.ISchedulerInvoker")]
	public interface IScheduler : IJavaObject, IDisposable, IJavaPeerable
	{
		[Register ("cancel", "(Ljava/lang/String;)V", "GetCancel_Ljava_lang_String_Handler:Com.Zenteza.Warren.Utility.ISchedulerInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Cancel (string p0);

		[Register ("cancelAll", "()V", "GetCancelAllHandler:Com.Zenteza.Warren.Utility.ISchedulerInvoker, Draronor.Advertising.Zenteza.Binding")]
		void CancelAll ();

		/// <summary>
		/// The two Schedule overloads are told apart by their Java signatures. One takes a
		/// runnable, a string and a long; the other takes a runnable and a long.
		/// </summary>
		[Register ("schedule", "(Ljava/lang/Runnable;Ljava/lang/String;J)V", "GetSchedule_Ljava_lang_Runnable_Ljava_lang_String_JHandler:Com.Zenteza.Warren.Utility.ISchedulerInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Schedule (Java.Lang.IRunnable p0, string p1, long p2);

		[Register ("schedule", "(Ljava/lang/Runnable;J)V", "GetSchedule_Ljava_lang_Runnable_JHandler:Com.Zenteza.Warren.Utility.ISchedulerInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Schedule (Java.Lang.IRunnable p0, long p1);
	}

	[Register ("com/zenteza/warren/utility/Scheduler", DoNotGenerateAcw = true)]
	internal class ISchedulerInvoker : Java.Lang.Object, IScheduler
	{
		/// <summary>
		/// This table is keyed to the scheduler interface's Java name. Validate uses its class
		/// handle for the instance check.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/utility/Scheduler", typeof (ISchedulerInvoker));

		/// <summary>
		/// This is a global reference to the wrapped object's concrete class. It is set in the
		/// constructor and released in Dispose.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// Callback delegates are static and shared. Method IDs are per instance, because they are
		/// looked up on each object's own class_ref.
		/// </summary>
		static Delegate cb_cancel_Ljava_lang_String_;
		IntPtr id_cancel_Ljava_lang_String_;
		static Delegate cb_cancelAll;
		IntPtr id_cancelAll;
		static Delegate cb_schedule_Ljava_lang_Runnable_Ljava_lang_String_J;
		IntPtr id_schedule_Ljava_lang_Runnable_Ljava_lang_String_J;
		static Delegate cb_schedule_Ljava_lang_Runnable_J;
		IntPtr id_schedule_Ljava_lang_Runnable_J;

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

		public static IScheduler GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IScheduler> (handle, transfer);
		}

		/// <summary>
		/// This rejects handles whose Java object does not implement the scheduler interface,
		/// before the base constructor takes the handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.utility.Scheduler"));
			return handle;
		}

		/// <summary>
		/// The class reference is deleted once and zeroed, so calling Dispose twice does not delete
		/// it again.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The object's class arrives as a local reference, is promoted to a global one that
		/// outlives this JNI frame, and the local one is freed.
		/// </summary>
		public ISchedulerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate GetCancel_Ljava_lang_String_Handler ()
		{
			if (cb_cancel_Ljava_lang_String_ == null)
				cb_cancel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_Cancel_Ljava_lang_String_));
			return cb_cancel_Ljava_lang_String_;
		}

		static void n_Cancel_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The Java-side string is read into a managed string without taking ownership of
			// Java's reference.
			var __this = Java.Lang.Object.GetObject<IScheduler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string tag = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Cancel (tag);
		}

		public unsafe void Cancel (string p0)
		{
			// The method ID is looked up on the first call and cached for later calls on this
			// instance.
			if (id_cancel_Ljava_lang_String_ == IntPtr.Zero)
				id_cancel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "cancel", "(Ljava/lang/String;)V");
			// NewString creates a Java local reference, which must be freed after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			// The finally block frees the string even when the Java call throws, so repeated calls
			// do not pile up local references.
			try {
				JNIEnv.CallVoidMethod (Handle, id_cancel_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetCancelAllHandler ()
		{
			if (cb_cancelAll == null)
				cb_cancelAll = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_CancelAll));
			return cb_cancelAll;
		}

		static void n_CancelAll (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<IScheduler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CancelAll ();
		}

		public void CancelAll ()
		{
			if (id_cancelAll == IntPtr.Zero)
				id_cancelAll = JNIEnv.GetMethodID (class_ref, "cancelAll", "()V");
			// With no arguments, the overload without an argument array is used.
			JNIEnv.CallVoidMethod (Handle, id_cancelAll);
		}

		static Delegate GetSchedule_Ljava_lang_Runnable_Ljava_lang_String_JHandler ()
		{
			if (cb_schedule_Ljava_lang_Runnable_Ljava_lang_String_J == null)
				cb_schedule_Ljava_lang_Runnable_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLJ_V (n_Schedule_Ljava_lang_Runnable_Ljava_lang_String_J));
			return cb_schedule_Ljava_lang_Runnable_Ljava_lang_String_J;
		}

		/// <summary>
		/// The runnable and the string are both borrowed from Java. The long arrives as a plain
		/// value.
		/// </summary>
		static void n_Schedule_Ljava_lang_Runnable_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2)
		{
			var __this = Java.Lang.Object.GetObject<IScheduler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var runnable = Java.Lang.Object.GetObject<Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			string tag = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Schedule (runnable, tag, p2);
		}

		public unsafe void Schedule (Java.Lang.IRunnable p0, string p1, long p2)
		{
			if (id_schedule_Ljava_lang_Runnable_Ljava_lang_String_J == IntPtr.Zero)
				id_schedule_Ljava_lang_Runnable_Ljava_lang_String_J = JNIEnv.GetMethodID (class_ref, "schedule", "(Ljava/lang/Runnable;Ljava/lang/String;J)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The three slots follow the Java parameter order: runnable, string, long.
			JValue* __args = stackalloc JValue [3];
			// A null runnable is sent as a zero handle, which Java sees as null.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			try {
				JNIEnv.CallVoidMethod (Handle, id_schedule_Ljava_lang_Runnable_Ljava_lang_String_J, __args);
			} finally {
				// Only the string needs freeing; the runnable's handle belongs to its managed
				// wrapper.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate GetSchedule_Ljava_lang_Runnable_JHandler ()
		{
			if (cb_schedule_Ljava_lang_Runnable_J == null)
				cb_schedule_Ljava_lang_Runnable_J = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLJ_V (n_Schedule_Ljava_lang_Runnable_J));
			return cb_schedule_Ljava_lang_Runnable_J;
		}

		static void n_Schedule_Ljava_lang_Runnable_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = Java.Lang.Object.GetObject<IScheduler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var runnable = Java.Lang.Object.GetObject<Java.Lang.IRunnable> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Schedule (runnable, p1);
		}

		public unsafe void Schedule (Java.Lang.IRunnable p0, long p1)
		{
			if (id_schedule_Ljava_lang_Runnable_J == IntPtr.Zero)
				id_schedule_Ljava_lang_Runnable_J = JNIEnv.GetMethodID (class_ref, "schedule", "(Ljava/lang/Runnable;J)V");
			// There is no string here, so no local reference is created and no try/finally is
			// needed.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_schedule_Ljava_lang_Runnable_J, __args);
		}
	}
}
