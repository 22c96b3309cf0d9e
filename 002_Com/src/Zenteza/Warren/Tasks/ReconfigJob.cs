/*
 * Wraps a Java job class whose constructor takes a reconfiguration callback, and defines that
 * callback as the IReconfigCall interface with a single void method. The public constructor passes
 * a callback object to a newly created Java instance. The nested invoker lets .NET call the
 * callback method on objects created in Java. Its static n_ entry point lets Java calls reach a
 * .NET implementation. A static TAG string is read from Java on every access.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Tasks {
	/// <summary>
	/// <para><c>ReconfigJob</c> is a <c>Job</c> that requests an updated configuration of the SDK from the server.</para>
	/// </summary>
	/// <java-name>com/zenteza/warren/tasks/ReconfigJob</java-name>
	[global::Android.Runtime.Register ("com/zenteza/warren/tasks/ReconfigJob", DoNotGenerateAcw=true)]
	public class ReconfigJob : global::Java.Lang.Object {

		/// <java-name>TAG</java-name>
		[global::Android.Runtime.Register ("TAG")]
		public static string Tag
			 {
			 	// Nothing is cached: each read goes through JNI to the Java static TAG field.
			 	// TransferLocalRef releases the local reference after the string is copied.
			 	get {
					return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("TAG.Ljava/lang/String;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}
		/// <summary>
		/// Handle of the bound Java class, taken from _members. Inside IReconfigCallInvoker this
		/// name is hidden by that class's own per-instance field.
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

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts an existing Java reference, with transfer deciding ownership. No new Java object
		/// is created.
		/// </summary>
		protected ReconfigJob (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>ReconfigJob</java-name>
		[global::Android.Runtime.Register (".ctor", "(Lcom/zenteza/warren/tasks/ReconfigJob$ReconfigCall;)V", "")]
		public unsafe ReconfigJob (global::Com.Zenteza.Warren.Tasks.ReconfigJob.IReconfigCall? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)

		{
			// A nonzero Handle means the object is already bound to a Java instance, so
			// construction stops here and no duplicate Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// p0 must be null or derive from Java.Lang.Object. An interface implementation
				// that is not a Java.Lang.Object fails this cast with InvalidCastException. A null
				// p0 is sent as Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Allocates the Java object for this.GetType(), so a .NET subclass maps to its own
				// Java class. SetHandle binds it before FinishCreateInstance runs the Java
				// constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/zenteza/warren/tasks/ReconfigJob$ReconfigCall;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/zenteza/warren/tasks/ReconfigJob$ReconfigCall;)V", this, __args);
			} finally {
				// Keeps the callback object alive until both JNI calls return, so its handle stays
				// valid while Java reads it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Pairs the Java class name with this managed type for the constructor and all class
		/// lookups.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/ReconfigJob", typeof (ReconfigJob));

		/// <summary>
		/// The attribute's third argument names IReconfigCallInvoker as the type used to wrap Java
		/// objects that implement this interface. Because the interface extends IJavaObject, every
		/// implementation carries a Java handle.
		/// </summary>
		[global::Android.Runtime.Register ("com/zenteza/warren/tasks/ReconfigJob$ReconfigCall", "", "Com.Zenteza.Warren.Tasks.ReconfigJob/IReconfigCallInvoker")]
		public interface IReconfigCall : IJavaObject {

			/// <summary>
			/// The connector string ties the Java method to GetReConfigZentezaHandler; renaming
			/// either one breaks that link.
			/// </summary>
			[global::Android.Runtime.Register ("reConfigZenteza", "()V", "GetReConfigZentezaHandler:Com.Zenteza.Warren.Tasks.ReconfigJob/IReconfigCallInvoker, Draronor.Advertising.Zenteza.Binding")]
			void ReConfigZenteza ();

		}

		/// <summary>
		/// Wraps a Java object implementing the callback interface. ReConfigZenteza calls into
		/// Java, and n_ReConfigZenteza carries calls from Java to a managed implementation.
		/// </summary>
		[global::Android.Runtime.Register ("com/zenteza/warren/tasks/ReconfigJob$ReconfigCall", DoNotGenerateAcw=true)]
		internal class IReconfigCallInvoker : global::Java.Lang.Object, IReconfigCall {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/ReconfigJob$ReconfigCall", typeof (IReconfigCallInvoker));

			/// <summary>
			/// Static handle of the callback interface's Java type, compared against by Validate.
			/// It is distinct from the per-instance class_ref.
			/// </summary>
			static IntPtr java_class_ref {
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

			/// <summary>
			/// Returns the per-instance class_ref, which is the runtime class of the wrapped object
			/// rather than the interface type.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// A global reference to the wrapped object's runtime class, created in the constructor
			/// and deleted in Dispose. Method IDs are resolved against it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed peer for the handle typed as IReconfigCall. It does not call
			/// Validate directly.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
			public static global::Com.Zenteza.Warren.Tasks.ReconfigJob.IReconfigCall GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Tasks.ReconfigJob.IReconfigCall> (handle, transfer);
			}

			/// <summary>
			/// Runs as the base-constructor argument. A handle whose object does not implement the
			/// Java callback type throws InvalidCastException naming its real class, before the
			/// base class stores it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.tasks.ReconfigJob.ReconfigCall"));
				return handle;
			}

			/// <summary>
			/// Zeroing class_ref after the delete keeps a repeated Dispose from freeing the same
			/// global reference twice. base.Dispose runs last.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// The object class comes back as a local reference that lasts only for the current
			/// native frame. The constructor keeps a global copy for later method lookups and
			/// deletes the local one at once.
			/// </summary>
			public IReconfigCallInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Created on the first request by wrapping n_ReConfigZenteza, then returned unchanged
			/// and shared by every instance.
			/// </summary>
			static Delegate? cb_reConfigZenteza;
			static Delegate GetReConfigZentezaHandler ()
			{
				if (cb_reConfigZenteza == null)
					cb_reConfigZenteza = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ReConfigZenteza);
				return cb_reConfigZenteza;
			}

			/// <summary>
			/// Called from Java. It looks up the managed object for native__this, borrowing Java's
			/// reference, and runs that object's implementation of the interface method. Nothing is
			/// returned.
			/// </summary>
			static void n_ReConfigZenteza (IntPtr jnienv, IntPtr native__this)
			{
				global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Tasks.ReconfigJob.IReconfigCall> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ReConfigZenteza ();
			}

			/// <summary>
			/// Zero until the first call, which looks up the method on class_ref. Later calls on
			/// this instance reuse the ID.
			/// </summary>
			IntPtr id_reConfigZenteza;
			public void ReConfigZenteza ()
			{
				if (id_reConfigZenteza == IntPtr.Zero)
					id_reConfigZenteza = JNIEnv.GetMethodID (class_ref, "reConfigZenteza", "()V");
				// Invokes the Java method on the wrapped object. Any value is discarded, since the
				// method returns void.
				JNIEnv.CallVoidMethod (Handle, id_reConfigZenteza);
			}

		}
	}
}
