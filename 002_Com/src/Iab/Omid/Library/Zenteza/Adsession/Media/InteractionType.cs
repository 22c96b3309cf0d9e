/*
 * Wraps a Java enum of interaction kinds as a sealed managed class whose instances are peers of
 * Java objects, not managed enum values. Every constant, valueOf and values call goes through the
 * shared _members table, which finds fields and static methods at runtime by
 * name-plus-JNI-signature strings, so a typo in one of those strings still compiles but fails only
 * when that member is reached. Instances only come from the Java side: GetObject wraps a returned
 * reference using the internal constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Iab.Omid.Library.Zenteza.Adsession.Media
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='InteractionType']"
	[global::Android.Runtime.Register ("com/iab/omid/library/zenteza/adsession/media/InteractionType", DoNotGenerateAcw=true)]
	public sealed class InteractionType : global::Java.Lang.Enum {
		
		/// <summary>
		/// Ties the Java class path to this managed type; it is created once for the type and
		/// reused by every lookup below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/iab/omid/library/zenteza/adsession/media/InteractionType", typeof (InteractionType));
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='InteractionType']/field[@name='CLICK']"
		[Register ("CLICK")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType Click {
			get {
				// Reads the static field on every access, with no managed caching.
				// TransferLocalRef hands the new local reference to GetObject, which releases it
				// after wrapping, so repeated reads do not build up local references.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType>(_members.StaticFields.GetObjectValue ("CLICK.Lcom/iab/omid/library/zenteza/adsession/media/InteractionType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='InteractionType']/field[@name='INVITATION_ACCEPTED']"
		[Register ("INVITATION_ACCEPTED")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType InvitationAccepted {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType>(_members.StaticFields.GetObjectValue ("INVITATION_ACCEPTED.Lcom/iab/omid/library/zenteza/adsession/media/InteractionType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Hides the inherited Enum class_ref and returns the handle of this Java class instead.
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
		
		internal InteractionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='InteractionType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/media/InteractionType;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType ValueOf (string p0)
		{
			// The Java string is a local reference owned by this method; the finally block deletes
			// it whether valueOf returns or throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Java enum valueOf matches the exact, case-sensitive constant name. "CLICK"
				// yields the same constant as Click, while "click" makes Java throw
				// IllegalArgumentException.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/media/InteractionType;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='InteractionType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/iab/omid/library/zenteza/adsession/media/InteractionType;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType[] Values ()
		{
			// values() builds a new Java array on each call. GetArray copies it into a managed
			// array of peers, and TransferLocalRef lets it free the array reference afterwards.
			return (global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/iab/omid/library/zenteza/adsession/media/InteractionType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.InteractionType));
		}
		
	}
}
