/*
 * Exposes a four-constant Java enum naming why a view laid over an ad may cover it. Properties
 * read the Java static fields by name and signature through _members and wrap the returned
 * references; ValueOf and Values forward to the Java enum's static methods. The type is sealed and
 * has only an internal constructor, so managed code gets instances from these members or from
 * other Java calls.
 */
using Android.Runtime;
using System;
using System.ComponentModel;
using Java.Interop;
using Java.Lang;

namespace Com.Iab.Omid.Library.Zenteza.Adsession {

	/// <summary>
	/// Java enums cannot be subclassed, which is why the wrapper is sealed and why ThresholdType
	/// below is always this type.
	/// </summary>
	[global::Android.Runtime.Register ("com/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose", DoNotGenerateAcw=true)]
	public sealed class FriendlyObstructionPurpose : global::Java.Lang.Enum {


		[Register ("CLOSE_AD")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose CloseAd {
			get {
				const string __id = "CLOSE_AD.Lcom/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose;";
		
				// GetObjectValue returns a JNI local reference; local references are limited per
				// native frame, so wrapping and releasing it at once, as the next line does, keeps
				// long loops over these properties from exhausting them.
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("NOT_VISIBLE")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose NotVisible {
			get {
				const string __id = "NOT_VISIBLE.Lcom/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("OTHER")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose Other {
			get {
				const string __id = "OTHER.Lcom/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("VIDEO_CONTROLS")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose VideoControls {
			get {
				const string __id = "VIDEO_CONTROLS.Lcom/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		/// <summary>
		/// class_ref is the JNI handle of the Java class, resolved by _members and available to
		/// other code in this assembly.
		/// </summary>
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

		/// <summary>
		/// Used when wrapping a Java reference; transfer says whether this wrapper takes over the
		/// reference or leaves it with the caller.
		/// </summary>
		internal FriendlyObstructionPurpose (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose", typeof (FriendlyObstructionPurpose));

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose ValueOf (string p0)
		{
			// Converts the managed name to a Java string local reference that must be deleted
			// after the call; the finally block below does it.
			var p0_ = JNIEnv.NewString (p0);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0_);
				// Calls the Java static valueOf; a name that matches no constant, for example
				// "CloseAd" instead of "CLOSE_AD", surfaces as a Java exception rather than a null
				// result.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (p0_);
			}
		}

		[Register ("values", "()[Lcom/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose[] Values ()
		{
			// Each call builds a fresh managed array, so changing it does not affect later calls;
			// here it holds four wrappers.
			return (global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/iab/omid/library/zenteza/adsession/FriendlyObstructionPurpose;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Iab.Omid.Library.Zenteza.Adsession.FriendlyObstructionPurpose));
		}

	}
}
