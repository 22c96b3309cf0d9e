/*
 * Wraps a Java class that carries a name and a version string, created through the static
 * CreatePartner factory. Managed code reads Name and Version by calling the Java getters through
 * _members, and a managed subclass that overrides them is reached from Java through the handler
 * methods, which find the managed peer and hand back a new Java string. The handler delegates are
 * built lazily and cached in static fields.
 */
using Android.Runtime;
using System;
using System.ComponentModel;
using Java.Interop;
using Java.Lang;

namespace Com.Iab.Omid.Library.Zenteza.Adsession {

	[global::Android.Runtime.Register ("com/iab/omid/library/zenteza/adsession/Partner", DoNotGenerateAcw=true)]
	public class Partner : global::Java.Lang.Object {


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
		/// Protected so subclasses can wrap an existing Java reference; transfer decides whether
		/// the wrapper takes ownership of it.
		/// </summary>
		protected Partner (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/iab/omid/library/zenteza/adsession/Partner", typeof (Partner));

		static Delegate cb_getName;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the Name getter names this method; it builds the JNI callback
		/// on first request and returns the cached delegate afterwards.
		/// </summary>
		static Delegate GetGetNameHandler ()
		{
			if (cb_getName == null)
				cb_getName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetName);
			return cb_getName;
		}

		static IntPtr n_GetName (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the Java caller for the length of the
			// call and must not be released here.
			global::Com.Iab.Omid.Library.Zenteza.Adsession.Partner __this = global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Partner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Name);
		}
#pragma warning restore 0169

		static Delegate cb_getVersion;
#pragma warning disable 0169
		static Delegate GetGetVersionHandler ()
		{
			if (cb_getVersion == null)
				cb_getVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetVersion);
			return cb_getVersion;
		}

		static IntPtr n_GetVersion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Iab.Omid.Library.Zenteza.Adsession.Partner __this = global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Partner> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Version);
		}
#pragma warning restore 0169

		public virtual unsafe string Name {
			[Register ("getName", "()Ljava/lang/String;", "GetGetNameHandler")]
			get {
				const string __id = "getName.()Ljava/lang/String;";

				// When this is exactly a Partner the Java getter is called virtually; for a
				// managed subclass the Java implementation is called non-virtually, so base.Name
				// inside an override does not bounce back into that override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe string Version {
			[Register ("getVersion", "()Ljava/lang/String;", "GetGetVersionHandler")]
			get {
				const string __id = "getVersion.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString copies the Java string into a managed string and releases the local
				// reference; a Java null comes back as null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		[Register ("createPartner", "(Ljava/lang/String;Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/Partner;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.Partner CreatePartner (string p0, string p1)
		{
			// Both arguments become Java strings up front; the finally block deletes both local
			// references after the factory returns or throws.
			var p0_ = JNIEnv.NewString (p0);
			var p1_ = JNIEnv.NewString (p1);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0_);
				__args [1] = new JniArgumentValue (p1_);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("createPartner.(Ljava/lang/String;Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/Partner;", __args);
				// The returned Partner wraps the Java object from createPartner and takes over its
				// local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Partner> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (p0_);
				JNIEnv.DeleteLocalRef (p1_);
			}
		}

	}
}
