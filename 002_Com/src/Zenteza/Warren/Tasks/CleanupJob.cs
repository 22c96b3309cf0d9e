/*
 * Binds a Java class described as removing downloaded content for expired advertisements. The
 * wrapper offers no callable Java members and no public constructor. It only links to its Java
 * class and adopts references to Java instances that already exist.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Tasks {
	/// <summary>
	/// <para><c>CleanupJob</c> is a <c>Job</c> which is responsible for removing downloaded content for Advertisements that have expired from the device.</para>
	/// </summary>
	/// <java-name>com/zenteza/warren/tasks/CleanupJob</java-name>
	[global::Android.Runtime.Register ("com/zenteza/warren/tasks/CleanupJob", DoNotGenerateAcw=true)]
	public class CleanupJob : global::Java.Lang.Object {
		/// <summary>
		/// Handle of the bound Java class, read from _members on every access. It is internal so
		/// other types in the assembly can use it for JNI lookups.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the static _members, so all instances share one lookup table for this Java
		/// class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both threshold values come from _members, so they always name this binding's own Java
		/// class and managed type.
		/// </summary>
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
		/// The only constructor. It adopts an existing Java reference, and transfer decides whether
		/// this wrapper owns it. Managed code therefore cannot create a new Java instance through
		/// this type.
		/// </summary>
		protected CleanupJob (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Pairs the Java class name with this managed type. Every other member here reads either
		/// the class handle or the managed type from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/CleanupJob", typeof (CleanupJob));
	}
}
