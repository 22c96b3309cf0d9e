/*
 * Wraps a Java adapter object so .NET code can turn a Placement into ContentValues and back, and
 * read its table name. Each public method packs its arguments into JNI values and calls the Java
 * method virtually through the shared _members table. Each static n_ method runs the other way:
 * the runtime uses it when Java calls one of these methods on a managed subclass, rebuilding
 * managed objects from raw handles and calling the managed virtual method. The Get…Handler methods
 * build the delegates for those entry points on first use and keep them in the static cb_ fields.
 * The nested PlacementColumns class holds column names that match the CREATE TABLE text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Model {
	/// <java-name>
	/// com/zenteza/warren/model/PlacementDBAdapter
	/// </java-name>
	[global::Android.Runtime.Register ("com/zenteza/warren/model/PlacementDBAdapter", DoNotGenerateAcw=true)]
	public class PlacementDBAdapter : global::Java.Lang.Object, global::Com.Zenteza.Warren.Persistence.IDBAdapter {

		/// <java-name>
		/// CREATE_PLACEMENT_TABLE_QUERY
		/// </java-name>
		[global::Android.Runtime.Register ("CREATE_PLACEMENT_TABLE_QUERY")]
		public const string CreatePlacementTableQuery = (string) "CREATE TABLE IF NOT EXISTS placement(_id INTEGER PRIMARY KEY AUTOINCREMENT, item_id TEXT" +
		" UNIQUE, incentivized SHORT, auto_cached SHORT, is_valid SHORT, wakeup_time NUME" +
		"RIC, header_bidding SHORT, refresh_duration NUMERIC, supported_template_types NUM" +
		"ERIC, ad_size TEXT, autocache_priority NUMERIC)";

		/// <summary>
		/// Each field starts null and is filled by its matching Get…Handler; because the fields are
		/// static, one delegate per method serves every instance.
		/// </summary>
		static Delegate cb_fromContentValues_Landroid_content_ContentValues_;
		static Delegate cb_tableName;
		static Delegate cb_toContentValues_Lcom_zenteza_warren_model_Placement_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate only while the field is still null, so later calls return the same
		/// delegate object.
		/// </summary>
		static Delegate GetFromContentValues_Landroid_content_ContentValues_Handler ()
		{
			if (cb_fromContentValues_Landroid_content_ContentValues_ == null)
				cb_fromContentValues_Landroid_content_ContentValues_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_FromContentValues_Landroid_content_ContentValues_);
			return cb_fromContentValues_Landroid_content_ContentValues_;
		}

		/// <summary>
		/// jnienv and native__this identify the calling environment and the receiving Java object,
		/// and native_p0 is the ContentValues argument. The handles are only borrowed
		/// (DoNotTransfer), so the peers looked up here take no ownership; the managed result is
		/// handed back to Java as a new local reference.
		/// </summary>
		static IntPtr n_FromContentValues_Landroid_content_ContentValues_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PlacementDBAdapter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.Model.PlacementDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.ContentValues p0 = global::Java.Lang.Object.GetObject<global::Android.Content.ContentValues> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FromContentValues (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='PlacementDBAdapter']/method[@name='fromContentValues' and count(parameter)=1 and parameter[1][@type='android.content.ContentValues']]"
		[Register ("fromContentValues", "(Landroid/content/ContentValues;)Lcom/zenteza/warren/model/Placement;", "GetFromContentValues_Landroid_content_ContentValues_Handler")]
		public virtual unsafe global::Com.Zenteza.Warren.Model.Placement FromContentValues (global::Android.Content.ContentValues p0)
		{
			// The id joins the Java method name with its JNI signature; _members uses it to look
			// up the method on the Java class.
			const string __id = "fromContentValues.(Landroid/content/ContentValues;)Lcom/zenteza/warren/model/Placement;";
			try {
				// One stack slot holds the single argument; a null ContentValues is sent as a zero
				// handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The call is virtual, so if the Java object's class overrides fromContentValues,
				// that override is the one that runs.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef gives the returned local reference to the peer, so the caller
				// does not release it; a zero handle comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.Placement> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the Java call returns, so its handle stays valid for
				// the whole call.
				GC.KeepAlive (p0);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Caches the tableName delegate the same way; its entry point takes only the environment
		/// and the receiver.
		/// </summary>
		static Delegate GetTableNameHandler ()
		{
			if (cb_tableName == null)
				cb_tableName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TableName);
			return cb_tableName;
		}

		static IntPtr n_TableName (IntPtr jnienv, IntPtr native__this)
		{
			PlacementDBAdapter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.Model.PlacementDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString copies the managed string into a new Java string and returns that
			// reference to the Java caller.
			return JNIEnv.NewString (__this.TableName ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='PlacementDBAdapter']/method[@name='tableName' and count(parameter)=0]"
		[Register ("tableName", "()Ljava/lang/String;", "GetTableNameHandler")]
		public virtual unsafe string TableName ()
		{
			const string __id = "tableName.()Ljava/lang/String;";
			// tableName takes no parameters, so no argument array is passed.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// GetString copies the Java string into a managed string and releases the local
			// reference it was given.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Same lazy caching as above, this time for toContentValues.
		/// </summary>
		static Delegate GetToContentValues_Lcom_zenteza_warren_model_Placement_Handler ()
		{
			if (cb_toContentValues_Lcom_zenteza_warren_model_Placement_ == null)
				cb_toContentValues_Lcom_zenteza_warren_model_Placement_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ToContentValues_Lcom_zenteza_warren_model_Placement_);
			return cb_toContentValues_Lcom_zenteza_warren_model_Placement_;
		}

		/// <summary>
		/// Mirrors the fromContentValues entry point: it borrows the receiver and the Placement
		/// handle, and returns the managed ContentValues to Java as a local reference.
		/// </summary>
		static IntPtr n_ToContentValues_Lcom_zenteza_warren_model_Placement_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			PlacementDBAdapter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.Model.PlacementDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Zenteza.Warren.Model.Placement p0 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.Placement> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ToContentValues (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='PlacementDBAdapter']/method[@name='toContentValues' and count(parameter)=1 and parameter[1][@type='com.zenteza.warren.model.Placement']]"
		[Register ("toContentValues", "(Lcom/zenteza/warren/model/Placement;)Landroid/content/ContentValues;", "GetToContentValues_Lcom_zenteza_warren_model_Placement_Handler")]
		public virtual unsafe global::Android.Content.ContentValues ToContentValues (global::Com.Zenteza.Warren.Model.Placement p0)
		{
			// Built and used exactly like the fromContentValues id, with the argument and return
			// types swapped.
			const string __id = "toContentValues.(Lcom/zenteza/warren/model/Placement;)Landroid/content/ContentValues;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Runs a Java override of toContentValues if there is one, as in the
				// fromContentValues call.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Content.ContentValues> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the Placement alive until Java has finished reading it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Lets callers of IDBAdapter receive the typed Placement as a plain Java object.
		/// </summary>
		global::Java.Lang.Object global::Com.Zenteza.Warren.Persistence.IDBAdapter.FromContentValues (global::Android.Content.ContentValues p0)
		{
			return FromContentValues (p0).JavaCast<global::Java.Lang.Object> ();
		}

		/// <summary>
		/// The interface passes in any Java object, and JavaCast converts it to Placement before
		/// the typed method is called.
		/// </summary>
		global::Android.Content.ContentValues global::Com.Zenteza.Warren.Persistence.IDBAdapter.ToContentValues (global::Java.Lang.Object p0)
		{
			return ToContentValues (p0.JavaCast<global::Com.Zenteza.Warren.Model.Placement> ());
		}

		/// <summary>
		/// A single lookup table for the Java class and its members, shared by every instance; its
		/// class path must match the Register attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/model/PlacementDBAdapter", typeof (PlacementDBAdapter));

		/// <summary>
		/// Returns the JNI reference to the Java class, loaded through _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Passes the shared table to the base class, which uses it for member lookups.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the base class which Java class and managed type this
		/// wrapper stands for when it decides how to invoke Java members.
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
		/// Wraps a Java object that already exists; transfer says whether this peer takes ownership
		/// of the reference.
		/// </summary>
		protected PlacementDBAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='PlacementDBAdapter']/constructor[@name='PlacementDBAdapter' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PlacementDBAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists, so no second Java instance is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The runtime type is passed so that a managed subclass gets an instance of its
				// own Java class. The handle must be set before FinishCreateInstance runs the Java
				// constructor on this object.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <java-name>
		/// com/zenteza/warren/model/PlacementDBAdapter$PlacementColumns
		/// </java-name>
		[global::Android.Runtime.Register ("com/zenteza/warren/model/PlacementDBAdapter$PlacementColumns", DoNotGenerateAcw=true)]
		public abstract class PlacementColumns : global::Java.Lang.Object {

			/// <java-name>
			/// COLUMN_IDENTIFIER
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_IDENTIFIER")]
			public const string ColumnIdentifier = (string) "item_id";

			/// <java-name>
			/// COLUMN_AD_SIZE
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_AD_SIZE")]
			public const string ColumnAdSize = (string) "ad_size";

			/// <java-name>
			/// COLUMN_AUTOCACHED
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_AUTOCACHED")]
			public const string ColumnAutocached = (string) "auto_cached";

			/// <java-name>
			/// COLUMN_AUTOCACHE_PRIORITY
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_AUTOCACHE_PRIORITY")]
			public const string ColumnAutocachePriority = (string) "autocache_priority";

			/// <java-name>
			/// COLUMN_HEADERBIDDING
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_HEADERBIDDING")]
			public const string ColumnHeaderbidding = (string) "header_bidding";

			/// <java-name>
			/// COLUMN_INCENTIVIZED
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_INCENTIVIZED")]
			public const string ColumnIncentivized = (string) "incentivized";

			/// <java-name>
			/// COLUMN_IS_VALID
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_IS_VALID")]
			public const string ColumnIsValid = (string) "is_valid";

			/// <java-name>
			/// COLUMN_REFRESH_DURATION
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_REFRESH_DURATION")]
			public const string ColumnRefreshDuration = (string) "refresh_duration";

			/// <java-name>
			/// COLUMN_SUPPORTED_TEMPLATE_TYPES
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_SUPPORTED_TEMPLATE_TYPES")]
			public const string ColumnSupportedTemplateTypes = (string) "supported_template_types";

			/// <java-name>
			/// COLUMN_WAKEUP_TIME
			/// </java-name>
			[global::Android.Runtime.Register ("COLUMN_WAKEUP_TIME")]
			public const string ColumnWakeupTime = (string) "wakeup_time";

			/// <java-name>
			/// TABLE_NAME
			/// </java-name>
			[global::Android.Runtime.Register ("TABLE_NAME")]
			public const string TableName = (string) "placement";

			/// <summary>
			/// Because this constructor is internal, code outside the assembly cannot subclass the
			/// class, so it serves only as a holder for the column constants. Those constants must
			/// stay in step with CreatePlacementTableQuery, where item_id is the UNIQUE column.
			/// </summary>
			internal PlacementColumns () {}
		}

		/// <java-name>
		/// com/zenteza/warren/model/PlacementDBAdapter$PlacementColumns
		/// </java-name>
		[global::Android.Runtime.Register ("com/zenteza/warren/model/PlacementDBAdapter$PlacementColumns", DoNotGenerateAcw=true)]
		[global::System.Obsolete ("Use the 'PlacementColumns' type. This type will be removed in a future release.", true)]
		public abstract class PlacementColumnsConsts : global::Com.Zenteza.Warren.Model.PlacementDBAdapter.PlacementColumns {

			/// <summary>
			/// The private constructor blocks any instance or subclass, and the Obsolete attribute
			/// with its error flag turns every use of this type into a compile error that points to
			/// PlacementColumns.
			/// </summary>
			private PlacementColumnsConsts () {}
		}
	}
}
