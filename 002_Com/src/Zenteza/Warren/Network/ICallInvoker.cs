/*
 * Wraps a Java object implementing the Call interface so managed code can run it synchronously
 * with Execute or asynchronously with Enqueue. The n_ methods carry calls in the other direction,
 * from Java into a managed implementation. Validate must pass before the base constructor adopts
 * the handle. The constructor then stores a global reference to the object's concrete class. Each
 * outgoing method resolves its JNI method ID from that class on first use and reuses it. Dispose
 * releases the class reference.
 */
using System;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Network {
	/// <summary>
	/// Invoker that lets managed code call a Java object implementing
	/// com.zenteza.warren.network.Call when no managed class wraps it.
	/// </summary>
	[global::Android.Runtime.Register ("com/zenteza/warren/network/Call", DoNotGenerateAcw=true)]
	internal class ICallInvoker : Java.Lang.Object, global::Com.Zenteza.Warren.Network.ICall {
		/// <summary>
		/// Set once in the constructor and held until Dispose. It is used by GetMethodID and
		/// returned as ThresholdClass.
		/// </summary>
		IntPtr class_ref;

		public static new ICall? GetObject (IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ICall> (handle, transfer);
		}

		/// <summary>
		/// Compares against the interface class from _members. For example, a handle to a plain
		/// java.lang.Object fails here with InvalidCastException naming both class names.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref)) {
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				             Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.network.Call"));
			}
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero) {
				Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			}
			// Cleared after deletion so a repeated Dispose does not free the reference again.
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.DebuggerHidden]
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			[global::System.Diagnostics.DebuggerHidden]
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			[global::System.Diagnostics.DebuggerHidden]
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return _members.ManagedPeerType; }
		}

		public ICallInvoker (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference from GetObjectClass dies when the current native frame
			// returns. It is copied to a global reference before the local one is deleted.
			IntPtr local_ref = Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_enqueue_Lcom_zenteza_warren_network_Callback_;
#pragma warning disable 0169
		static Delegate GetEnqueue_Lcom_zenteza_warren_network_Callback_Handler ()
		{
			if (cb_enqueue_Lcom_zenteza_warren_network_Callback_ == null)
				cb_enqueue_Lcom_zenteza_warren_network_Callback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Enqueue_Lcom_zenteza_warren_network_Callback_);
			return cb_enqueue_Lcom_zenteza_warren_network_Callback_;
		}

		static void n_Enqueue_Lcom_zenteza_warren_network_Callback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Handles arrive without ownership transfer, so neither wrapper frees the Java
			// caller's references.
			global::Com.Zenteza.Warren.Network.ICall __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ICall> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Zenteza.Warren.Network.ICallback p0 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ICallback> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Enqueue (p0);
		}
#pragma warning restore 0169

		IntPtr id_enqueue_Lcom_zenteza_warren_network_Callback_;
		public unsafe void Enqueue (global::Com.Zenteza.Warren.Network.ICallback? p0)
		{
			// Looked up lazily. The signature string must match the Java method exactly, or
			// GetMethodID fails.
			if (id_enqueue_Lcom_zenteza_warren_network_Callback_ == IntPtr.Zero)
				id_enqueue_Lcom_zenteza_warren_network_Callback_ = JNIEnv.GetMethodID (class_ref, "enqueue", "(Lcom/zenteza/warren/network/Callback;)V");
			JValue* __args = stackalloc JValue [1];
			// The wrapper is passed as a JValue directly, so no extra local reference is created
			// and none needs deleting.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_enqueue_Lcom_zenteza_warren_network_Callback_, __args);
		}

		static Delegate? cb_execute;
#pragma warning disable 0169
		static Delegate GetExecuteHandler ()
		{
			if (cb_execute == null)
				cb_execute = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Execute);
			return cb_execute;
		}

		static IntPtr n_Execute (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.Network.ICall __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ICall> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed Response is turned into a new local reference that Java receives as the
			// return value.
			return JNIEnv.ToLocalJniHandle (__this.Execute ());
		}
#pragma warning restore 0169

		IntPtr id_execute;
		public global::Com.Zenteza.Warren.Network.Response? Execute ()
		{
			if (id_execute == IntPtr.Zero)
				id_execute = JNIEnv.GetMethodID (class_ref, "execute", "()Lcom/zenteza/warren/network/Response;");
			// CallObjectMethod yields a local reference. TransferLocalRef makes the Response
			// wrapper own it and release it.
			return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.Response> (JNIEnv.CallObjectMethod  (Handle, id_execute), JniHandleOwnership.TransferLocalRef);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/network/Call", typeof (ICallInvoker));
	}
}
