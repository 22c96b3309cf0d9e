/*
 * Exposes the Java ZentezaApiImpl to managed code through PingTPAT, which takes two strings and
 * returns an ICall. PingTPAT is virtual. Through its Register attribute it names
 * GetPingTPAT_Ljava_lang_String_Ljava_lang_String_Handler, whose delegate lets Java reach a
 * managed override via n_PingTPAT_Ljava_lang_String_Ljava_lang_String_. The non-overridden
 * PingTPAT calls into Java with virtual dispatch.
 */
using System;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Network {
	[global::Android.Runtime.Register ("com/zenteza/warren/network/ZentezaApiImpl", DoNotGenerateAcw=true)]
	public class ZentezaApiImpl : global::Java.Lang.Object {

		static Delegate? cb_pingTPAT_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPingTPAT_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// The delegate is created on the first request and cached in the static field for
			// later registrations.
			if (cb_pingTPAT_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_pingTPAT_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_PingTPAT_Ljava_lang_String_Ljava_lang_String_);
			return cb_pingTPAT_Ljava_lang_String_Ljava_lang_String_;
		}

		static IntPtr n_PingTPAT_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Zenteza.Warren.Network.ZentezaApiImpl __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ZentezaApiImpl> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Both Java strings are copied into managed strings without taking ownership of the
			// caller's references.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// The managed result becomes a new local reference that Java receives.
			return JNIEnv.ToLocalJniHandle (__this.PingTPAT (p0!, p1!));
		}
#pragma warning restore 0169

	internal static IntPtr class_ref {
		get {
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			[global::System.Diagnostics.DebuggerHidden]
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			[global::System.Diagnostics.DebuggerHidden]
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			[global::System.Diagnostics.DebuggerHidden]
			[global::System.Diagnostics.DebuggerStepThrough]
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected, so in managed code instances come only from a subclass constructor.
		/// </summary>
		protected ZentezaApiImpl (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/class[@name='ZentezaApiImpl']/method[@name='pingTPAT' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("pingTPAT", "(Ljava/lang/String;Ljava/lang/String;)Lcom/zenteza/warren/network/Call;", "GetPingTPAT_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Zenteza.Warren.Network.ICall? PingTPAT (string p0, string p1)
		{
			const string __id = "pingTPAT.(Ljava/lang/String;Ljava/lang/String;)Lcom/zenteza/warren/network/Call;";
			// NewString creates local references that exist only for this call and are deleted in
			// the finally block.
			var native_p0 = JNIEnv.NewString (p0);
			var native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Virtual invocation lets a Java subclass override pingTPAT and still be called
				// from here.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The local result reference passes to the ICall wrapper with TransferLocalRef, so
				// the wrapper frees it.
				return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.ICall> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/network/ZentezaApiImpl", typeof (ZentezaApiImpl));
	}
}
