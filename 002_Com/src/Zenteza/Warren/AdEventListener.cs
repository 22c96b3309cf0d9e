/*
 * Binds the Java class com/zenteza/warren/AdEventListener to a managed type that implements the ad
 * presenter event listener contract, so Java and managed code can call each other's listener
 * methods. Calls go both ways. A managed call to OnError, OnFinished or OnNext turns its arguments
 * into JNI values and invokes the Java virtual method through the shared static _members table. A
 * call from Java lands in an n_ method, which finds the managed peer and calls the virtual method,
 * so a managed subclass override runs. The Get...Handler methods named in each Register attribute
 * build and cache the delegates the runtime uses to hook those n_ methods up.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdEventListener']"
	[global::Android.Runtime.Register ("com/zenteza/warren/AdEventListener", DoNotGenerateAcw=true)]
	public class AdEventListener : global::Java.Lang.Object, global::Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener {

		/// <summary>
		/// Holds the JNI class and method lookups for the Java type, shared by every instance and
		/// used by every invoke below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/AdEventListener", typeof (AdEventListener));

		/// <summary>
		/// Raw JNI class handle of the bound Java class, the same handle ThresholdClass returns.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes ownership of javaReference.
		/// </summary>
		protected AdEventListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_onError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_;
#pragma warning disable MA0099
		static Delegate GetOnError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_Handler ()
#pragma warning restore MA0099
		{
			// Creates the delegate on first request and reuses the cached one after that.
			if (cb_onError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_ == null)
				cb_onError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_);
			return cb_onError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java for onError. Handles are wrapped with DoNotTransfer because the
		/// JNI caller still owns these references.
		/// </summary>
		static void n_OnError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Zenteza.Warren.AdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.AdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Zenteza.Warren.Error.ZentezaException? p0 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Error.ZentezaException> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// A null Java argument reaches OnError as null, even though the parameter types are
			// not nullable.
			__this.OnError (p0!, p1!);
		}

		[Register ("onError", "(Lcom/zenteza/warren/error/ZentezaException;Ljava/lang/String;)V", "GetOnError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_Handler")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1968:OnError() overload implies that the enclosing type implements System.IObservable<in T>", Justification = "Android architecture dictates the semantics of this API.")]
		public virtual unsafe void OnError (global::Com.Zenteza.Warren.Error.ZentezaException p0, string p1)
		{
			// NewString makes a JNI local reference, which the finally block deletes.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null exception is passed to Java as a null reference, IntPtr.Zero.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Throwable) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onError.(Lcom/zenteza/warren/error/ZentezaException;Ljava/lang/String;)V", this, __args);
			} finally {
				// The local string reference is freed even when the Java call throws, so
				// references are not left behind on the thread.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				// Keeps p0 from being collected while Java may still use its handle during the
				// call.
				global::System.GC.KeepAlive (p0);
			}
		}

		static Delegate cb_onFinished;
#pragma warning disable MA0099
		static Delegate GetOnFinishedHandler ()
#pragma warning restore MA0099
		{
			// Same lazy caching as the onError handler, here with the no-argument marshal
			// signature.
			if (cb_onFinished == null)
				cb_onFinished = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnFinished);
			return cb_onFinished;
		}

		/// <summary>
		/// Entry point from Java for onFinished. It only resolves the peer, because the method
		/// takes no arguments.
		/// </summary>
		static void n_OnFinished (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.AdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.AdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.OnFinished ();
		}

		[Register ("onFinished", "()V", "GetOnFinishedHandler")]
		protected virtual unsafe void OnFinished ()
		{
			// With no arguments, a null argument pointer is passed instead of a stackalloc buffer.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onFinished.()V", this, null);
		}

		static Delegate cb_onNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable MA0099
		static Delegate GetOnNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
#pragma warning restore MA0099
		{
			if (cb_onNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_OnNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_onNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java for onNext. Each of the three Java strings is copied into a
		/// managed string before dispatch, and a null handle gives null.
		/// </summary>
		static void n_OnNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Zenteza.Warren.AdEventListener __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.AdEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string? p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.OnNext (p0!, p1!, p2!);
		}

		[Register ("onNext", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetOnNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void OnNext (string p0, string p1, string p2)
		{
			// Each string gets its own local reference, and the three references fill args slots 0
			// to 2 in parameter order to match the JNI signature.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onNext.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// All three local references are deleted in the same order whether or not the
				// invoke succeeded.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
			}
		}

	}
}
