/*
 * Wraps a Java class described as running background pre-fetch of assets with retries on failure.
 * Apart from the members that bind it to its Java class, it has one public constructor that
 * creates a new Java instance from two dependencies. That constructor allocates the Java object,
 * binds its reference to this wrapper, and only then runs the Java constructor, inside a try block
 * that keeps both arguments alive.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Tasks {
	/// <summary>
	/// <para>The <c>DownloadJob</c> is responsible for carrying out the background <c>Pre-Fetch</c> capability, providing that functionality to partners. This allows quicker access to assets as there is no initial download period before the content is displayed.</para>
	/// <para> As part of this process it will manage <c>Pre-Fetch</c> retries in the event that there is a failure. Refer to common configuration section.</para>
	/// </summary>
	/// <java-name>com/zenteza/warren/tasks/DownloadJob</java-name>
	[global::Android.Runtime.Register ("com/zenteza/warren/tasks/DownloadJob", DoNotGenerateAcw=true)]
	public class DownloadJob : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts an existing Java reference instead of creating one. The runtime can use it to
		/// wrap instances made on the Java side.
		/// </summary>
		protected DownloadJob (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>DownloadJob</java-name>
		[global::Android.Runtime.Register (".ctor", "(Lcom/zenteza/warren/AdLoader;Lcom/zenteza/warren/ZentezaStaticApi;)V", "")]
		public unsafe DownloadJob (global::Com.Zenteza.Warren.AdLoader? p0, global::Com.Zenteza.Warren.IZentezaStaticApi? p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)

		{
			// A nonzero Handle means this object is already bound to a Java instance, so no second
			// Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// A null argument is passed as a zero handle, which is Java null. A non-null
				// second argument must derive from Java.Lang.Object, or this cast throws
				// InvalidCastException.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// Passing this.GetType() lets a .NET subclass be allocated as its matching Java
				// class. The handle is stored before FinishCreateInstance runs the Java
				// constructor with the same argument array.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/zenteza/warren/AdLoader;Lcom/zenteza/warren/ZentezaStaticApi;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/zenteza/warren/AdLoader;Lcom/zenteza/warren/ZentezaStaticApi;)V", this, __args);
			} finally {
				// KeepAlive holds both arguments until the JNI calls finish. Otherwise the garbage
				// collector could finalize them and free handles that Java is still reading.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Pairs the Java class name with this managed type. The constructor's create calls and
		/// every class lookup go through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/DownloadJob", typeof (DownloadJob));
	}
}
