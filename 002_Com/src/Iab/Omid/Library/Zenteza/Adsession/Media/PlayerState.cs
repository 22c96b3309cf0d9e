/*
 * Wraps the Java enum of video player states as managed peer objects, so player changes can be
 * reported with values the Java library accepts. Each static property, ValueOf and Values finds
 * its Java member through the single _members table by a name-and-signature string. Nothing is
 * cached on the managed side, so each call crosses JNI. The internal constructor lets the runtime
 * wrap Java references while giving outside code no way to create instances.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Iab.Omid.Library.Zenteza.Adsession.Media
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='PlayerState']"
	[global::Android.Runtime.Register ("com/iab/omid/library/zenteza/adsession/media/PlayerState", DoNotGenerateAcw=true)]
	public sealed class PlayerState : global::Java.Lang.Enum {
		
		/// <summary>
		/// Keyed by the JNI class path. If the path did not match the Java library, every member
		/// below would fail the first time it is used, not when the project is built.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/iab/omid/library/zenteza/adsession/media/PlayerState", typeof (PlayerState));
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='PlayerState']/field[@name='COLLAPSED']"
		[Register ("COLLAPSED")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState Collapsed {
			get {
				// The lookup key is the field name, a dot, and the JNI descriptor of the field's
				// type. The local reference that comes back is handed over to GetObject, which
				// releases it.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState>(_members.StaticFields.GetObjectValue ("COLLAPSED.Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='PlayerState']/field[@name='EXPANDED']"
		[Register ("EXPANDED")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState Expanded {
			get {
				// The C# properties are listed alphabetically, but ordinals come from the Java
				// declaration, so do not infer ordinal or Values() order from the order here.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState>(_members.StaticFields.GetObjectValue ("EXPANDED.Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='PlayerState']/field[@name='FULLSCREEN']"
		[Register ("FULLSCREEN")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState Fullscreen {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState>(_members.StaticFields.GetObjectValue ("FULLSCREEN.Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='PlayerState']/field[@name='MINIMIZED']"
		[Register ("MINIMIZED")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState Minimized {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState>(_members.StaticFields.GetObjectValue ("MINIMIZED.Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='PlayerState']/field[@name='NORMAL']"
		[Register ("NORMAL")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState Normal {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState>(_members.StaticFields.GetObjectValue ("NORMAL.Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Raw handle of the Java class, taken from _members. new hides the inherited Enum member,
		/// so code in this type gets the PlayerState class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Lets the base Java.Lang.Object members reach this class's field and method lookups.
			get { return _members; }
		}
		
		/// <summary>
		/// ThresholdClass and ThresholdType give the Java class and the managed type this binding
		/// maps, which base members consult for an instance. Because the class is sealed, both
		/// always name PlayerState.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}
		
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
		
		/// <summary>
		/// Used when a Java reference is wrapped; the ownership flag says whether the reference is
		/// only borrowed or is taken over and released.
		/// </summary>
		internal PlayerState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='PlayerState']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState ValueOf (string p0)
		{
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// valueOf("FULLSCREEN") returns the same Java constant as Fullscreen. An unknown
				// name, or one cased differently, makes Java throw IllegalArgumentException, which
				// surfaces in managed code.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the call throws, so the Java string made at the start is always
				// released.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='PlayerState']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState[] Values ()
		{
			// Passing null as the argument pointer works because values() takes no arguments. The
			// result becomes a managed array in Java ordinal order.
			return (global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/iab/omid/library/zenteza/adsession/media/PlayerState;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.PlayerState));
		}
		
	}
}
