/*
 * Exposes a Java logging class to .NET by forwarding static calls through the Java Native
 * Interface. Each logging method turns its managed strings into Java strings, packs the references
 * into a stack-allocated argument array, and invokes the Java static method selected by name and
 * signature. It then releases those references in a finally block. Each class has one cached
 * JniPeerMembers instance that resolves its Java class for method calls, field reads and the
 * threshold properties. A nested LoggerLevel type wraps a Java enum the same way: it reads
 * constants from static fields and turns returned references into managed wrappers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger']"
	[global::Android.Runtime.Register ("com/zenteza/warren/ZentezaLogger", DoNotGenerateAcw=true)]
	public class ZentezaLogger : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger']/field[@name='LOGGER_MAX_ENTRIES']"
		[Register ("LOGGER_MAX_ENTRIES")]
		public  const int LoggerMaxEntries = 100;
		/// <summary>
		/// Raw JNI class handle read from the cached peer type; the new modifier hides the
		/// inherited member of the same name, so code in this type gets this Java class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the runtime the shared member cache, so inherited operations on instances resolve
		/// against this Java class instead of a base type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class handle the runtime pairs with ThresholdType when it dispatches calls on instances
		/// of this wrapper; it reads the same handle as class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass, taken from the same member cache, so both
		/// describe this one binding.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer tells the base constructor
		/// how to treat ownership of the incoming reference.
		/// </summary>
		protected ZentezaLogger (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static and created once for the type; every property and static call here reads from it,
		/// and it names the same Java class as the Register attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/ZentezaLogger", typeof (ZentezaLogger));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger']/method[@name='addCustomData' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("addCustomData", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe static void AddCustomData (string? p0, string? p1)
		{
			// Each string becomes a new Java string whose local reference this method owns and
			// must release itself.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				// Two stack slots, filled in the order of the Java signature; the array lives only
				// for this call, so no heap allocation is needed.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The key joins the Java method name and its JNI descriptor with a dot; the
				// descriptor picks the overload taking two Strings and returning void.
				_members.StaticMethods.InvokeVoidMethod ("addCustomData.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				// Runs whether or not the Java call throws, so an exception from Java does not
				// leave the two local references held by the thread.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger']/method[@name='debug' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("debug", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe static void Debug (string? p0, string? p1)
		{
			// Same marshalling as AddCustomData, forwarding p0 and p1 in order to the Java debug
			// method.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod ("debug.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				// Released on every path, as in the other logging methods.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger']/method[@name='error' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("error", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe static void Error (string? p0, string? p1)
		{
			// Same marshalling pattern, targeting the Java error method with the same two-String
			// descriptor.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod ("error.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger']/method[@name='info' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("info", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe static void Info (string? p0, string? p1)
		{
			// Same marshalling pattern, targeting the Java info method.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod ("info.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger']/method[@name='removeCustomData' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("removeCustomData", "(Ljava/lang/String;)V", "")]
		public unsafe static void RemoveCustomData (string? p0)
		{
			// Single-argument variant: one local reference, a one-slot argument array, and one
			// release in the finally block.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The descriptor has a single String parameter, so only one argument slot is read
				// by the Java side.
				_members.StaticMethods.InvokeVoidMethod ("removeCustomData.(Ljava/lang/String;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger']/method[@name='warn' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("warn", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe static void Warn (string? p0, string? p1)
		{
			// Same two-argument marshalling, targeting the Java warn method.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				_members.StaticMethods.InvokeVoidMethod ("warn.(Ljava/lang/String;Ljava/lang/String;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger$LoggerLevel']"
		[global::Android.Runtime.Register ("com/zenteza/warren/ZentezaLogger$LoggerLevel", DoNotGenerateAcw=true)]
		public sealed class LoggerLevel : global::Java.Lang.Enum {
			// Metadata.xml XPath enum field reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger$LoggerLevel']/field[@name='CRASH']"
			[Register ("CRASH")]
			public static global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel Crash {
				get {
					// Each read fetches the enum constant from its Java static field by name and
					// descriptor and wraps the returned local reference; TransferLocalRef lets the
					// wrapper take ownership and release it, so nothing is freed here. The getter
					// itself stores no value, so every read crosses into Java again.
					return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel>(_members.StaticFields.GetObjectValue ("CRASH.Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath enum field reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger$LoggerLevel']/field[@name='DEBUG']"
			[Register ("DEBUG")]
			public static global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel Debug {
				get {
					// Same lookup for the DEBUG field; inside this nested type the name Debug
					// means this property, hiding the outer Debug method.
					return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel>(_members.StaticFields.GetObjectValue ("DEBUG.Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath enum field reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger$LoggerLevel']/field[@name='ERROR']"
			[Register ("ERROR")]
			public static global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel Error {
				get {
					// Same lookup for the ERROR field; inside this type Error also hides the outer
					// method of that name.
					return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel>(_members.StaticFields.GetObjectValue ("ERROR.Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath enum field reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger$LoggerLevel']/field[@name='INFO']"
			[Register ("INFO")]
			public static global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel Info {
				get {
					// Same lookup for the INFO field.
					return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel>(_members.StaticFields.GetObjectValue ("INFO.Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath enum field reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger$LoggerLevel']/field[@name='WARNING']"
			[Register ("WARNING")]
			public static global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel Warning {
				get {
					// Same lookup for the WARNING field; there is no outer method with this name,
					// unlike the outer warn method.
					return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel>(_members.StaticFields.GetObjectValue ("WARNING.Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Hides the outer class_ref with the handle of the nested enum class, read from this
			/// type's own member cache.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Points inherited operations on enum instances at this type's cache instead of the
			/// outer class's.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Handle of the nested enum class, matching class_ref of this type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with the ThresholdClass above it.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so managed callers outside the assembly get instances only from the static
			/// properties, ValueOf or Values, all of which wrap references returned by Java.
			/// </summary>
			internal LoggerLevel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Separate cache for the nested class; the dollar sign is how JNI writes a nested Java
			/// class name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/ZentezaLogger$LoggerLevel", typeof (LoggerLevel));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger$LoggerLevel']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;", "")]
			public unsafe static global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel ValueOf (string? p0)
			{
				// The argument reference is released in the finally block, while the result's
				// reference is handed to the wrapper. For example, ValueOf("INFO") returns the
				// same Java constant that the Info property reads, since Java's enum valueOf
				// matches constant names exactly.
				IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Returns a JNI object reference; its Handle is what GetObject wraps below.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaLogger$LoggerLevel']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;", "")]
			public unsafe static global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel[] Values ()
			{
				try {
					// Calls the Java values method with no arguments, then GetArray builds a
					// managed LoggerLevel array and wraps each element; TransferLocalRef passes
					// the Java array reference to GetArray. Java's values returns a new array on
					// every call, so changing the managed result does not affect later calls.
					return (global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel[]) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/zenteza/warren/ZentezaLogger$LoggerLevel;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Zenteza.Warren.ZentezaLogger.LoggerLevel));
				} finally {
				}
			}

		}

	}
}
