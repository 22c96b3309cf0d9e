/*
 * Exposes a Java job class to .NET: a static string read from Java, the constant key
 * "action_extra", and a nested Action class that holds the integer constants Ping (1) and Ri (0).
 * All static lookups go through one shared _members table that pairs the Java class name with the
 * managed type. IActionInvoker wraps any Java Action object. Through it .NET code can call that
 * object's annotationType, equals, hashCode and toString methods. Its static n_ methods let Java
 * calls reach a managed peer.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Tasks {
	/// <java-name>com/zenteza/warren/tasks/AnalyticsJob</java-name>
	[global::Android.Runtime.Register ("com/zenteza/warren/tasks/AnalyticsJob", DoNotGenerateAcw=true)]
	public partial class AnalyticsJob : global::Java.Lang.Object {


		/// <java-name>TAG</java-name>
		[global::Android.Runtime.Register ("TAG")]
		public static string Tag
			 {
			 	// Each read fetches the Java static field TAG through JNI and converts it to a
			 	// managed string, so nothing is cached. TransferLocalRef lets the conversion
			 	// release the local reference it was given.
			 	get {
					return global::Android.Runtime.JNIEnv.GetString (_members.StaticFields.GetObjectValue ("TAG.Ljava/lang/String;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

		/// <java-name>EXTRA_ACTION</java-name>
		[global::Android.Runtime.Register ("EXTRA_ACTION")]
		public const string ExtraAction = (string) "action_extra";
		/// <summary>
		/// Handle of the bound Java class, read from _members on every access. It is internal, so
		/// other types in this assembly can pass it to JNI lookups.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the static _members, so every instance shares one lookup table tied to this Java
		/// class and managed type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from the same _members entry. They always
		/// describe this binding's own Java class and managed type, never those of a subclass.
		/// </summary>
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
		/// Adopts an existing Java reference instead of creating a Java object. The transfer value
		/// decides whether this wrapper takes over the caller's reference. It is the only
		/// constructor, and it is protected, so outside code cannot construct the type directly.
		/// </summary>
		protected AnalyticsJob (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// It is initialised once, before first use of the type's statics. The Tag getter,
		/// class_ref and the threshold properties all depend on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/AnalyticsJob", typeof (AnalyticsJob));
		/// <summary>
		/// <para>Actions that can be performed on the job.</para>
		/// </summary>
		/// <java-name>com/zenteza/warren/tasks/AnalyticsJob$Action</java-name>
		[global::Android.Runtime.Register ("com/zenteza/warren/tasks/AnalyticsJob$Action", DoNotGenerateAcw=true)]
		public abstract class Action : global::Java.Lang.Object {
			/// <java-name>PING</java-name>
			[global::Android.Runtime.Register ("PING")]
			public const int Ping = 1;

			/// <java-name>RI</java-name>
			[global::Android.Runtime.Register ("RI")]
			public const int Ri = 0;
			/// <summary>
			/// This internal constructor is the only one declared. It keeps code outside this
			/// assembly from deriving from Action, which only carries the two constants.
			/// </summary>
			internal Action ()
			{
			}
		}

		/// <summary>
		/// It is obsolete with error set to true, so any reference to it fails to compile. Its
		/// private constructor also blocks instances and further subclasses.
		/// </summary>
		[global::Android.Runtime.Register ("com/zenteza/warren/tasks/AnalyticsJob$Action", DoNotGenerateAcw=true)]
		[global::System.Obsolete ("Use the 'Action' type. This type will be removed in a future release.", error: true)]
		public abstract class ActionConsts : global::Com.Zenteza.Warren.Tasks.AnalyticsJob.Action {
			private ActionConsts ()
			{
			}
		}

		/// <summary>
		/// Registered under the same Java name as Action, this class wraps a Java object of that
		/// class so it can be used through IAction. Calls go both ways: instance methods call into
		/// Java, and the static n_ methods are entry points for calls coming from Java.
		/// </summary>
		[global::Android.Runtime.Register ("com/zenteza/warren/tasks/AnalyticsJob$Action", DoNotGenerateAcw=true)]
		internal class IActionInvoker : global::Java.Lang.Object, global::Com.Zenteza.Warren.Tasks.AnalyticsJob.IAction {
			/// <summary>
			/// This table is separate from the outer _members and is tied to the invoker type. Its
			/// class handle is the static Action class that Validate checks against.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/tasks/AnalyticsJob$Action", typeof (IActionInvoker));

			/// <summary>
			/// Static Action class handle, used only by Validate. The per-instance class_ref field
			/// is different: it holds the wrapped object's runtime class.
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
			/// Unlike the outer class, this returns the per-instance class_ref, which is the
			/// runtime class of the wrapped object and may be a Java subclass of Action.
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
			/// A global reference to the wrapped object's runtime class. The constructor sets it
			/// and Dispose releases it. Inside the invoker it hides the outer static class_ref, so
			/// every method ID below resolves against the runtime class.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed peer for the handle typed as IAction, with transfer deciding who
			/// owns the handle. It does not call Validate itself.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2080:UnrecognizedReflectionPattern", Justification = "Reflection type is marked by XA.Brutal treeshaker rewriter")]
			public static global::Com.Zenteza.Warren.Tasks.AnalyticsJob.IAction GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Tasks.AnalyticsJob.IAction> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base-constructor argument list. A handle whose object is not an
			/// Action instance therefore throws InvalidCastException before the base class adopts
			/// it, and the message names the object's actual Java class. A valid handle is returned
			/// unchanged.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.tasks.AnalyticsJob.Action"));
				return handle;
			}

			/// <summary>
			/// Frees the class global reference and zeroes the field before base.Dispose releases
			/// the object handle. A second Dispose then skips the delete instead of freeing the
			/// same reference twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate has already run by the time the body starts. GetObjectClass returns a local
			/// reference valid only in the current native frame. The constructor therefore keeps a
			/// global copy and deletes the local one at once, so the local reference table does not
			/// grow.
			/// </summary>
			public IActionInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Shared by all instances. The first request wraps n_AnnotationType with
			/// JNINativeWrapper.CreateDelegate, and later requests return that same delegate.
			/// </summary>
			static Delegate? cb_annotationType;
			static Delegate GetAnnotationTypeHandler ()
			{
				if (cb_annotationType == null)
					cb_annotationType = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AnnotationType);
				return cb_annotationType;
			}

			/// <summary>
			/// Entry point for a call from Java. It finds the managed IAction for native__this
			/// while borrowing Java's reference (DoNotTransfer), calls AnnotationType, and returns
			/// the result to Java as a new local JNI handle.
			/// </summary>
			static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Tasks.AnalyticsJob.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer) .AnnotationType ());
			}

			/// <summary>
			/// Looked up on the first call and then reused for the life of this instance. A zero
			/// value means it has not yet been resolved.
			/// </summary>
			IntPtr id_annotationType;
			public unsafe global::Java.Lang.Class AnnotationType ()
			{
				if (id_annotationType == IntPtr.Zero)
					id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
				// CallObjectMethod returns a local reference. TransferLocalRef hands that
				// reference to the returned Class wrapper, which then owns it.
				return global::Java.Lang.Object.GetObject<Java.Lang.Class> (JNIEnv.CallObjectMethod (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef)!;
			}

			static Delegate? cb_equals_Ljava_lang_Object_;
			static Delegate GetEquals_Ljava_lang_Object_Handler ()
			{
				if (cb_equals_Ljava_lang_Object_ == null)
					cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Equals_Ljava_lang_Object_);
				return cb_equals_Ljava_lang_Object_;
			}

			/// <summary>
			/// Both Java references are borrowed rather than owned. The argument is wrapped as a
			/// plain Java.Lang.Object before Equals runs on the peer.
			/// </summary>
			static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Tasks.AnalyticsJob.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var obj = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
				return __this.Equals (obj);
			}

			IntPtr id_equals_Ljava_lang_Object_;
			public unsafe bool Equals (global::Java.Lang.Object? obj)
			{
				if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
					id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
				// Allocates one argument slot on the stack. A null obj becomes a zero handle,
				// which Java receives as null, so equals(null) is still forwarded to Java rather
				// than answered here.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (obj == null ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = JNIEnv.CallBooleanMethod  (Handle, id_equals_Ljava_lang_Object_, __args);
				return __rm;
			}

			static Delegate? cb_hashCode;
			static Delegate GetGetHashCodeHandler ()
			{
				if (cb_hashCode == null)
					cb_hashCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetHashCode);
				return cb_hashCode;
			}

			static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Tasks.AnalyticsJob.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetHashCode ();
			}

			IntPtr id_hashCode;
			/// <summary>
			/// Calls Java hashCode on the wrapped object. The method ID is resolved once per
			/// instance against the runtime class.
			/// </summary>
			public unsafe int GetHashCode ()
			{
				if (id_hashCode == IntPtr.Zero)
					id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
				var __rm = JNIEnv.CallIntMethod (Handle, id_hashCode);
				return __rm;
			}

			static Delegate? cb_toString;
			static Delegate GetToStringHandler ()
			{
				if (cb_toString == null)
					cb_toString = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToString);
				return cb_toString;
			}

			/// <summary>
			/// JNIEnv.NewString builds a Java string from the peer's managed ToString result. Its
			/// local reference becomes the value returned to Java.
			/// </summary>
			static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Tasks.AnalyticsJob.IAction> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ToString ());
			}

			IntPtr id_toString;
			public unsafe string ToString ()
			{
				if (id_toString == IntPtr.Zero)
					id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
				// The local reference from CallObjectMethod is converted to a managed string and
				// then released through TransferLocalRef.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toString), JniHandleOwnership.TransferLocalRef)!;
			}

		}

	}
}
