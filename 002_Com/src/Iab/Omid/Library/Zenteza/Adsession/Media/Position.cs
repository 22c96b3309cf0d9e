/*
 * Exposes the Java enum of ad break positions to managed code as peer objects that describe where
 * a video ad plays. The property getters read Java static fields, and ValueOf and Values call Java
 * static methods, all through the shared _members table keyed by name-and-signature strings. Each
 * result arrives as a Java local reference that GetObject or GetArray takes over and releases, so
 * callers only ever hold managed wrappers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Iab.Omid.Library.Zenteza.Adsession.Media
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='Position']"
	[global::Android.Runtime.Register ("com/iab/omid/library/zenteza/adsession/media/Position", DoNotGenerateAcw=true)]
	public sealed class Position : global::Java.Lang.Enum {
		
		/// <summary>
		/// Holds the Java class and the managed type together; every string key below is resolved
		/// against this Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/iab/omid/library/zenteza/adsession/media/Position", typeof (Position));
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='Position']/field[@name='MIDROLL']"
		[Register ("MIDROLL")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position Midroll {
			get {
				// There is no managed caching: every read is a fresh JNI field fetch followed by a
				// GetObject lookup.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position>(_members.StaticFields.GetObjectValue ("MIDROLL.Lcom/iab/omid/library/zenteza/adsession/media/Position;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='Position']/field[@name='POSTROLL']"
		[Register ("POSTROLL")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position Postroll {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position>(_members.StaticFields.GetObjectValue ("POSTROLL.Lcom/iab/omid/library/zenteza/adsession/media/Position;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='Position']/field[@name='PREROLL']"
		[Register ("PREROLL")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position Preroll {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position>(_members.StaticFields.GetObjectValue ("PREROLL.Lcom/iab/omid/library/zenteza/adsession/media/Position;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='Position']/field[@name='STANDALONE']"
		[Register ("STANDALONE")]
		public static global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position Standalone {
			get {
				// Because Position is a class and not a C# enum, code that branches on a position
				// compares against these properties instead of using enum constants.
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position>(_members.StaticFields.GetObjectValue ("STANDALONE.Lcom/iab/omid/library/zenteza/adsession/media/Position;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Returns the same handle as ThresholdClass; both read it from _members, so the two cannot
		/// disagree.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		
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
		/// Internal, so outside code cannot construct a Position. Every instance comes from Java
		/// through the properties, ValueOf or Values.
		/// </summary>
		internal Position (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='Position']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/media/Position;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position ValueOf (string p0)
		{
			// p0 becomes a Java string before the try begins, so once it exists the finally block
			// releases its local reference on every path.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// valueOf("PREROLL") yields the same Java constant that Preroll reads. Names must
				// match exactly; a mismatch makes Java throw IllegalArgumentException.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/iab/omid/library/zenteza/adsession/media/Position;", __args);
				return global::Java.Lang.Object.GetObject<global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.iab.omid.library.zenteza.adsession.media']/class[@name='Position']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/iab/omid/library/zenteza/adsession/media/Position;", "")]
		public static unsafe global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position[] Values ()
		{
			// Returns every constant in Java declaration order, which need not match the
			// alphabetical order of the properties here. The Java array reference is freed once it
			// has been copied.
			return (global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/iab/omid/library/zenteza/adsession/media/Position;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Iab.Omid.Library.Zenteza.Adsession.Media.Position));
		}
		
	}
}
