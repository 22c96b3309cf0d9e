/*
 * Binds a Java exception type described as signalling that a job could not be dispatched. It
 * derives from Java.Lang.Exception, so instances are Java throwables. Its public constructor turns
 * a managed message into a Java string, creates the Java exception with it, and then frees that
 * temporary string reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Tasks {
	/// <summary>
	/// <para>The UnknownTagException is returned when the <c>JobRunner</c> cannot dispatch a job.</para>
	/// </summary>
	/// <java-name>com/zenteza/warren/tasks/UnknownTagException</java-name>
	[global::Android.Runtime.Register ("com/zenteza/warren/tasks/UnknownTagException", DoNotGenerateAcw=true)]
	public class UnknownTagException : global::Java.Lang.Exception {
		/// <summary>
		/// Handle of the bound Java class, read from _members on every access.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the static _members, so every instance shares one lookup table for this
		/// exception class.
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
		/// Adopts an existing Java exception reference instead of creating one, with transfer
		/// deciding ownership.
		/// </summary>
		protected UnknownTagException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>UnknownTagException</java-name>
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe UnknownTagException (string? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)

		{
			// A nonzero Handle means a Java exception object is already bound, so no new one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// Creates a Java string from the message as a local reference. The Java exception
			// constructor receives that reference as its only argument.
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Uses this.GetType() so a .NET subclass is allocated as its matching Java class.
				// The handle is set before FinishCreateInstance runs the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Deletes the temporary string reference even if construction throws. Once the
				// constructor has run, the Java exception holds its own reference to the string,
				// so this local one is no longer needed.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Pairs the Java class name with this managed type. The constructor and class handle both
		/// rely on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/UnknownTagException", typeof (UnknownTagException));
	}
}
