/*
 * Lets managed code call convert on a Java object that implements the Converter interface, and
 * lets Java call convert on a managed implementation through the same signature. The constructor
 * checks the handle's type and pins the object's runtime class. Convert looks up its method ID
 * against that class on first use. n_Convert_Ljava_lang_Object_ runs the other way, wrapping raw
 * handles and forwarding them to the managed Convert.
 */
using System;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Network.Converters {
	/// <summary>
	/// Invoker for Java objects implementing com.zenteza.warren.network.converters.Converter, which
	/// map one Java object to another.
	/// </summary>
	[global::Android.Runtime.Register ("com/zenteza/warren/network/converters/Converter", DoNotGenerateAcw=true)]
	internal class IConverterInvoker : Java.Lang.Object, global::Com.Zenteza.Warren.Network.Converters.IConverter {
		/// <summary>
		/// Global reference to the wrapped object's runtime class, not the interface class; method
		/// IDs are looked up against it.
		/// </summary>
		IntPtr class_ref;

		public static new IConverter? GetObject (IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IConverter> (handle, transfer);
		}

		/// <summary>
		/// Static because it runs in the base constructor's argument list, before this instance
		/// exists; a handle whose object does not implement the interface throws
		/// InvalidCastException, so no wrapper is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref)) {
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				             Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.network.converters.Converter"));
			}
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero) {
				Android.Runtime.JNIEnv.DeleteGlobalRef (class_ref);
			}
			// Zeroed so a second Dispose skips DeleteGlobalRef instead of deleting the same
			// reference twice.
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

		public IConverterInvoker (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns only a local reference, valid for the current native frame,
			// so it is promoted to a global one and the local copy is freed at once.
			IntPtr local_ref = Android.Runtime.JNIEnv.GetObjectClass (Handle);
			class_ref = Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate? cb_convert_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetConvert_Ljava_lang_Object_Handler ()
		{
			if (cb_convert_Ljava_lang_Object_ == null)
				cb_convert_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Convert_Ljava_lang_Object_);
			return cb_convert_Ljava_lang_Object_;
		}

		static IntPtr n_Convert_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer because the incoming handles belong to the Java caller; the result
			// goes back as a new local reference.
			global::Com.Zenteza.Warren.Network.Converters.IConverter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.Converters.IConverter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.Convert (p0));
		}
#pragma warning restore 0169

		IntPtr id_convert_Ljava_lang_Object_;
		public unsafe global::Java.Lang.Object? Convert (global::Java.Lang.Object? p0)
		{
			// Cached per instance, since class_ref can differ between wrapped objects.
			if (id_convert_Ljava_lang_Object_ == IntPtr.Zero)
				id_convert_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "convert", "(Ljava/lang/Object;)Ljava/lang/Object;");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			try {
				// TransferLocalRef gives the returned reference to the wrapper to free; native_p0
				// was made only for this call and is deleted in the finally block even if Java
				// throws.
				global::Java.Lang.Object __ret = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_convert_Ljava_lang_Object_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/network/converters/Converter", typeof (IConverterInvoker));
	}
}
