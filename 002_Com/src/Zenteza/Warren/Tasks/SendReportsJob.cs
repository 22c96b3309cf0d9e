/*
 * Binds a Java class described as sending analytic and metric events with report extensions.
 * Besides linking to its Java class, it offers one public constructor that creates a new Java
 * instance from a repository and an API client. That constructor allocates the Java object, binds
 * its reference, then runs the Java constructor, all inside a try block that keeps both arguments
 * alive.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Tasks {
	/// <summary>
	/// <para>The SendReportsJob is responsible for sending <c>Analytic</c> and <c>Metric</c> events with Report Extensions to Zenteza. </para>
	/// </summary>
	/// <java-name>com/zenteza/warren/tasks/SendReportsJob</java-name>
	[global::Android.Runtime.Register ("com/zenteza/warren/tasks/SendReportsJob", DoNotGenerateAcw=true)]
	public class SendReportsJob : global::Java.Lang.Object {
		/// <summary>
		/// Handle of the bound Java class, read from _members each time it is accessed.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the static _members, so every instance shares one lookup table for this Java
		/// class.
		/// </summary>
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
		/// Adopts an existing Java reference, with transfer deciding ownership. The runtime can use
		/// it to wrap instances created in Java.
		/// </summary>
		protected SendReportsJob (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>SendReportsJob</java-name>
		[global::Android.Runtime.Register (".ctor", "(Lcom/zenteza/warren/persistence/Repository;Lcom/zenteza/warren/ZentezaApiClient;)V", "")]
		public unsafe SendReportsJob (global::Com.Zenteza.Warren.Persistence.Repository? p0, global::Com.Zenteza.Warren.ZentezaApiClient? p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)

		{
			// Returns early when Handle is already set, so an already bound object never gets a
			// second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Each null argument becomes a zero handle, which Java receives as null. Non-null
				// arguments pass their current handles.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// this.GetType() lets a .NET subclass be allocated as its matching Java class.
				// SetHandle binds the new reference before FinishCreateInstance runs the Java
				// constructor with the same arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/zenteza/warren/persistence/Repository;Lcom/zenteza/warren/ZentezaApiClient;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/zenteza/warren/persistence/Repository;Lcom/zenteza/warren/ZentezaApiClient;)V", this, __args);
			} finally {
				// Both arguments stay reachable until the JNI calls finish, so the garbage
				// collector cannot free handles Java is still using.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Pairs the Java class name with this managed type for the constructor's create calls and
		/// the class handle.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/SendReportsJob", typeof (SendReportsJob));
	}
}
