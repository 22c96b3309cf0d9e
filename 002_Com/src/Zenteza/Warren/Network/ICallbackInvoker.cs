/*
 * Wraps a Java object implementing the Callback interface. Managed code can report the outcome of
 * a Call to it: OnResponse carries a Response and OnFailure carries a Throwable. Both take the
 * Call as their first argument. The paired n_ methods go the opposite way: Java invokes them
 * through the delegates from the Get…Handler methods, and they forward to a managed
 * implementation. The outgoing methods share the class_ref captured in the constructor. Each
 * caches its own method ID.
 */
using System;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Network {
	/// <summary>
	/// Invoker for Java objects implementing com.zenteza.warren.network.Callback, receiving the
	/// result or failure of an enqueued Call.
	/// </summary>
	[global::Android.Runtime.Register ("com/zenteza/warren/network/Callback", DoNotGenerateAcw=true)]
	internal class ICallbackInvoker : Java.Lang.Object, global::Com.Zenteza.Warren.Network.ICallback {
		/// <summary>
		/// Global reference to the concrete Java class of the wrapped callback, created in the
		/// constructor. It is released only by Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new ICallback? GetObject (IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<ICallback> (handle, transfer);
		}

		/// <summary>
		/// Called before the base constructor stores the handle, so a handle that is not a Callback
		/// never becomes a wrapper. It throws InvalidCastException instead.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref)) {
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				             Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.network.Callback"));
			}
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero) {
				Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			}
			// Resetting to zero makes Dispose idempotent for this field: a second call sees zero
			// and skips DeleteGlobalRef.
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		static IntPtr java_class_ref {
			// The interface class itself, taken from _members. It is only used by the type check
			// in Validate, unlike class_ref, which is the runtime class.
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

		public ICallbackInvoker (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass needs the handle already stored by the base constructor. Its local
			// result must be promoted to global before deletion, or class_ref would dangle after
			// this call returns.
			IntPtr local_ref = Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_onFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_;
#pragma warning disable 0169
		static Delegate GetOnFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_Handler ()
		{
			// Created on the first request and kept in a static field, so every later request
			// returns the same delegate.
			if (cb_onFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_ == null)
				cb_onFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_);
			return cb_onFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_;
		}

		static void n_OnFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// All three handles are wrapped with DoNotTransfer because the Java caller still owns
			// them. The Call and the Throwable are passed on in the same order they arrived.
			global::Com.Zenteza.Warren.Network.ICallback __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Zenteza.Warren.Network.ICall p0 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ICall> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Throwable p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.OnFailure (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_;
		public unsafe void OnFailure (global::Com.Zenteza.Warren.Network.ICall? p0, global::Java.Lang.Throwable? p1)
		{
			// Resolved on first use against class_ref. The signature lists the Call parameter
			// before the Throwable, and the argument slots below must keep that order.
			if (id_onFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_onFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "onFailure", "(Lcom/zenteza/warren/network/Call;Ljava/lang/Throwable;)V");
			// Two stack-allocated slots hold the Call and the Throwable; they last only for this
			// method call.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_onFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_, __args);
		}

		static Delegate? cb_onResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_;
#pragma warning disable 0169
		static Delegate GetOnResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_Handler ()
		{
			// Built once and reused, like the failure handler's delegate.
			if (cb_onResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_ == null)
				cb_onResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_);
			return cb_onResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_;
		}

		static void n_OnResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// The Response handle is wrapped without taking ownership. The managed OnResponse must
			// not rely on disposing it to free the Java reference.
			global::Com.Zenteza.Warren.Network.ICallback __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ICallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Zenteza.Warren.Network.ICall p0 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ICall> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Zenteza.Warren.Network.Response p1 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.Response> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.OnResponse (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_;
		public unsafe void OnResponse (global::Com.Zenteza.Warren.Network.ICall? p0, global::Com.Zenteza.Warren.Network.Response? p1)
		{
			// Cached per instance after the first lookup. The same class_ref serves both callback
			// methods.
			if (id_onResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_ == IntPtr.Zero)
				id_onResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_ = JNIEnv.GetMethodID (class_ref, "onResponse", "(Lcom/zenteza/warren/network/Call;Lcom/zenteza/warren/network/Response;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// CallVoidMethod returns nothing, so no local reference needs releasing after this
			// call.
			JNIEnv.CallVoidMethod (Handle, id_onResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_, __args);
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/network/Callback", typeof (ICallbackInvoker));
	}
}
