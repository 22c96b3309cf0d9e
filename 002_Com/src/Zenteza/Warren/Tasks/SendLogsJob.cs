/*
 * Binds a Java class described as sending logs to a server in the background. Besides linking to
 * its Java class, it offers one public constructor that creates a new Java instance from a log
 * manager. That constructor allocates the Java object, binds the reference to this wrapper, then
 * runs the Java constructor, keeping the argument alive until JNI is done with it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Tasks {
	/// <summary>
	/// <para>SendLogsJob is a <c>Job</c> that sends logs to server in the background</para>
	/// </summary>
	/// <java-name>com/zenteza/warren/tasks/SendLogsJob</java-name>
	[global::Android.Runtime.Register ("com/zenteza/warren/tasks/SendLogsJob", DoNotGenerateAcw=true)]
	public class SendLogsJob : global::Java.Lang.Object {
		/// <summary>
		/// Handle of the bound Java class, read from _members on each access. It is internal so
		/// other types in the assembly can use it.
		/// </summary>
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
		/// Adopts an existing Java reference instead of creating one, with transfer deciding
		/// whether the wrapper owns it.
		/// </summary>
		protected SendLogsJob (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>SendLogsJob</java-name>
		[global::Android.Runtime.Register (".ctor", "(Lcom/zenteza/warren/log/LogManager;)V", "")]
		public unsafe SendLogsJob (global::Com.Zenteza.Warren.Log.LogManager? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)

		{
			// A nonzero Handle means a Java instance is already bound, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null log manager is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Uses this.GetType() so a .NET subclass is allocated as its matching Java class.
				// The handle is bound before FinishCreateInstance runs the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/zenteza/warren/log/LogManager;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/zenteza/warren/log/LogManager;)V", this, __args);
			} finally {
				// Keeps p0 reachable until the JNI calls return, so its handle cannot be freed
				// while Java reads it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Pairs the Java class name with this managed type. Every lookup and create call in the
		/// class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/SendLogsJob", typeof (SendLogsJob));
	}
}
