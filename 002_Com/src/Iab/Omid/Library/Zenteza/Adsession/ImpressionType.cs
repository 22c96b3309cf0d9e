/*
 * Exposes an eight-constant Java enum of impression kinds. Every property resolves its Java static
 * field by a name-plus-signature id in the shared _members table and returns a wrapper for the
 * constant; ValueOf and Values forward to the Java enum's static methods and wrap what they
 * return. The properties hold no managed state, so reading one costs a JNI call each time and
 * callers that use a constant often can keep it in a local.
 */
using Android.Runtime;
using System;
using System.ComponentModel;
using Java.Interop;
using Java.Lang;

namespace Com.Iab.Omid.Library.Zenteza.Adsession {

	[global::Android.Runtime.Register ("com/iab/omid/library/zenteza/adsession/ImpressionType", DoNotGenerateAcw=true)]
	public sealed class ImpressionType : global::Java.Lang.Enum {


		[Register ("AUDIBLE")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType Audible {
			get {
				const string __id = "AUDIBLE.Lcom/iab/omid/library/zenteza/adsession/ImpressionType;";
		
				// Reads the static field value as a local reference held by this getter until the
				// next line passes it on.
				var __rm = _members.StaticFields.GetObjectValue (__id);
				// GetObject returns the managed peer already registered for this Java object when
				// one exists, so repeated reads usually give the same wrapper; compare constants
				// with Equals, which asks the Java side, rather than relying on reference
				// identity.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("BEGIN_TO_RENDER")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType BeginToRender {
			get {
				const string __id = "BEGIN_TO_RENDER.Lcom/iab/omid/library/zenteza/adsession/ImpressionType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("DEFINED_BY_JAVASCRIPT")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType DefinedByJavascript {
			get {
				// The Java field name DEFINED_BY_JAVASCRIPT differs in form from the property
				// name; id strings always use the Java spelling.
				const string __id = "DEFINED_BY_JAVASCRIPT.Lcom/iab/omid/library/zenteza/adsession/ImpressionType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("LOADED")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType Loaded {
			get {
				const string __id = "LOADED.Lcom/iab/omid/library/zenteza/adsession/ImpressionType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("ONE_PIXEL")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType OnePixel {
			get {
				const string __id = "ONE_PIXEL.Lcom/iab/omid/library/zenteza/adsession/ImpressionType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("OTHER")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType Other {
			get {
				const string __id = "OTHER.Lcom/iab/omid/library/zenteza/adsession/ImpressionType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("UNSPECIFIED")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType Unspecified {
			get {
				const string __id = "UNSPECIFIED.Lcom/iab/omid/library/zenteza/adsession/ImpressionType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("VIEWABLE")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType Viewable {
			get {
				const string __id = "VIEWABLE.Lcom/iab/omid/library/zenteza/adsession/ImpressionType;";
		
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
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
			// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class and
			// managed type mark the boundary between virtual and non-virtual dispatch for instance
			// calls made through _members.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so code outside this assembly cannot create one directly; wrappers are made
		/// from existing Java references by GetObject and GetArray.
		/// </summary>
		internal ImpressionType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/iab/omid/library/zenteza/adsession/ImpressionType", typeof (ImpressionType));

		[Register ("valueOf", "(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/ImpressionType;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType ValueOf (string p0)
		{
			// The Java string local reference is made before the try, so the finally block always
			// has a handle to delete.
			var p0_ = JNIEnv.NewString (p0);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0_);
				// Example: ValueOf("ONE_PIXEL") returns the constant also reached through
				// OnePixel; ValueOf("OnePixel") makes Java throw IllegalArgumentException, which
				// arrives as a managed exception.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/ImpressionType;", __args);
				// The new wrapper takes over __rm, so the finally block needs to release only the
				// argument string.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (p0_);
			}
		}

		[Register ("values", "()[Lcom/iab/omid/library/zenteza/adsession/ImpressionType;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType[] Values ()
		{
			// Passing null for the arguments fits because values() takes none; the returned array
			// has eight wrappers, one per constant.
			return (global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/iab/omid/library/zenteza/adsession/ImpressionType;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Iab.Omid.Library.Zenteza.Adsession.ImpressionType));
		}

	}
}
