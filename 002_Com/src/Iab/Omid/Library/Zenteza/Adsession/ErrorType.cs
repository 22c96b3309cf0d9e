/*
 * Exposes a two-constant Java enum to managed code. Each static property reads the matching Java
 * static field through the shared _members lookup table and wraps the reference it gets back,
 * while ValueOf and Values call the Java enum's own static methods. No constant is cached on the
 * managed side, so every property read crosses JNI.
 */
using Android.Runtime;
using System;
using System.ComponentModel;
using Java.Interop;
using Java.Lang;

namespace Com.Iab.Omid.Library.Zenteza.Adsession {

	/// <summary>
	/// DoNotGenerateAcw means no Java-side wrapper class is built for this type; it only ever wraps
	/// constants the Java enum already holds.
	/// </summary>
	[global::Android.Runtime.Register ("com/iab/omid/library/zenteza/adsession/ErrorType", DoNotGenerateAcw=true)]
	public sealed class ErrorType : global::Java.Lang.Enum {


		[Register ("GENERIC")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType Generic {
			get {
				// The id is the Java field name, a dot, then its JNI type signature; a mismatch
				// with the Java class fails only at run time.
				const string __id = "GENERIC.Lcom/iab/omid/library/zenteza/adsession/ErrorType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				// TransferLocalRef gives the local reference to the wrapper, which releases it, so
				// __rm must not be deleted here.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("VIDEO")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType Video {
			get {
				const string __id = "VIDEO.Lcom/iab/omid/library/zenteza/adsession/ErrorType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal ErrorType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/iab/omid/library/zenteza/adsession/ErrorType", typeof (ErrorType));

		/// <summary>
		/// Takes the Java constant name, not the property name: ValueOf("VIDEO") returns the same
		/// constant as Video, while ValueOf("Video") throws IllegalArgumentException from the Java
		/// side.
		/// </summary>
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/ErrorType;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType ValueOf (string p0)
		{
			var p0_ = JNIEnv.NewString (p0);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0_);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/ErrorType;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when valueOf throws, so the temporary Java string never outlives the
				// call.
				JNIEnv.DeleteLocalRef (p0_);
			}
		}

		[Register ("values", "()[Lcom/iab/omid/library/zenteza/adsession/ErrorType;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType[] Values ()
		{
			// GetArray takes over the Java array's local reference and wraps every element, giving
			// a managed array with one entry per constant.
			return (global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/iab/omid/library/zenteza/adsession/ErrorType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Iab.Omid.Library.Zenteza.Adsession.ErrorType));
		}

	}
}
