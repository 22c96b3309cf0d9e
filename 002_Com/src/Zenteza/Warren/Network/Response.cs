/*
 * Gives managed access to a Java Response. Code, IsSuccessful and Message report the outcome, Body
 * returns the payload, and the static Success builds a new Response from a payload. Each call
 * identifies its Java method by a "name.signature" string, which _members resolves against the
 * Java class. The Java type parameter T is exposed as plain Java.Lang.Object, so callers must cast
 * Body themselves.
 */
using System;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Network {
	[global::Android.Runtime.Register ("com/zenteza/warren/network/Response", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public sealed class Response : global::Java.Lang.Object {

	// Wraps an existing Java reference; transfer decides whether this wrapper takes over the JNI
	// reference it is given.
	internal Response (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// The declared Response class from _members, not a per-instance runtime class, since the
		// type is sealed.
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

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/class[@name='Response']/method[@name='body' and count(parameter)=0]"
		[Register ("body", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object Body ()
		{
			// The key joins the Java name and JNI signature; _members uses it to find the method
			// ID.
			const string __id = "body.()Ljava/lang/Object;";
			try {
				// Abstract dispatch calls the Java method directly, with no managed override to
				// route to. The returned local reference is then handed to the wrapper through
				// TransferLocalRef.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/class[@name='Response']/method[@name='code' and count(parameter)=0]"
		[Register ("code", "()I", "")]
		public unsafe int Code ()
		{
			const string __id = "code.()I";
			try {
				// An int JNI result is a value type, so there is no reference to release.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		public unsafe bool IsSuccessful {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/class[@name='Response']/method[@name='isSuccessful' and count(parameter)=0]"
			[Register ("isSuccessful", "()Z", "")]
			get {
				const string __id = "isSuccessful.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/class[@name='Response']/method[@name='message' and count(parameter)=0]"
		[Register ("message", "()Ljava/lang/String;", "")]
		public unsafe string? Message ()
		{
			const string __id = "message.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetString copies the Java string into a managed one and, with TransferLocalRef,
				// frees the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/class[@name='Response']/method[@name='success' and count(parameter)=1 and parameter[1][@type='T']]"
		[Register ("success", "(Ljava/lang/Object;)Lcom/zenteza/warren/network/Response;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Com.Zenteza.Warren.Network.Response? Success (global::Java.Lang.Object? p0)
		{
			const string __id = "success.(Ljava/lang/Object;)Lcom/zenteza/warren/network/Response;";
			// Creates a local reference valid only for this call; the finally block deletes it
			// whether or not the Java call throws.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Network.Response> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p0 reachable until the native call has finished, so its Java peer cannot
				// be collected while native_p0 is in use.
				GC.KeepAlive (p0);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/network/Response", typeof (Response));
	}
}
