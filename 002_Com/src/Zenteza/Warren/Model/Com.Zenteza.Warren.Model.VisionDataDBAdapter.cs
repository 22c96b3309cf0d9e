/*
 * Lets .NET code use a Java class that converts VisionData objects to and from Android
 * ContentValues for a SQLite table named vision_data, via JNI. Managed calls to FromContentValues,
 * ToContentValues and TableName fetch the Java method ID once into a static field and invoke it on
 * Handle. Each n_ callback carries a Java-side call into the virtual managed method so that
 * overrides run. The IDBAdapter members take and return plain Java objects and forward to the
 * typed methods through casts, while VisionDataColumns names the table's columns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Model
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionDataDBAdapter']"
	[global::Android.Runtime.Register("com/zenteza/warren/model/VisionDataDBAdapter", DoNotGenerateAcw=true)]
	public class VisionDataDBAdapter : global::Java.Lang.Object, global::Com.Zenteza.Warren.Persistence.IDBAdapter
	{

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionDataDBAdapter']/field[@name='CREATE_VISION_TABLE_QUERY']"
		[Register ("CREATE_VISION_TABLE_QUERY")]
		public const string CreateVisionTableQuery = "CREATE TABLE IF NOT EXISTS vision_data(_id INTEGER PRIMARY KEY AUTOINCREMENT, timestamp NUMERIC, creative TEXT, campaign TEXT, advertiser TEXT )";

		// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionDataDBAdapter.VisionDataColumns']"
		[global::Android.Runtime.Register ("com/zenteza/warren/model/VisionDataDBAdapter$VisionDataColumns", DoNotGenerateAcw=true)]
		public abstract class VisionDataColumns : global::Java.Lang.Object {

			/// <summary>
			/// In CreateVisionTableQuery, advertiser, campaign and creative are TEXT columns and
			/// timestamp is NUMERIC; these constants have to keep the same spelling as that
			/// statement.
			/// </summary>
			[Register ("COLUMN_ADVERTISER")]
			public const string ColumnAdvertiser = "advertiser";

			[Register ("COLUMN_CAMPAIGN")]
			public const string ColumnCampaign = "campaign";

			[Register ("COLUMN_CREATIVE")]
			public const string ColumnCreative = "creative";

			/// <summary>
			/// With NUMERIC affinity, the long timestamp held by VisionData is stored as an
			/// integer.
			/// </summary>
			[Register ("COLUMN_TIMESTAMP")]
			public const string ColumnTimestamp = "timestamp";

			/// <summary>
			/// Equals the table name in CreateVisionTableQuery, which creates the table only if it
			/// does not exist yet, so running that statement again leaves existing rows untouched.
			/// </summary>
			[Register ("TABLE_NAME")]
			public const string TableName = "vision_data";

			[Register ("COLUMN_IDENTIFIER")]
			public const string ColumnIdentifier = "item_id";

			/// <summary>
			/// Being both internal and abstract, this type holds constants that other assemblies
			/// can neither instantiate nor extend.
			/// </summary>
			internal VisionDataColumns ()
			{
			}
		}

		/// <summary>
		/// An obsolete alias registered under the same Java name; the error flag set to true makes
		/// any use a compile error.
		/// </summary>
		[global::Android.Runtime.Register ("com/zenteza/warren/model/VisionDataDBAdapter$VisionDataColumns", DoNotGenerateAcw=true)]
		[global::System.ObsoleteAttribute ("Use the 'VisionDataColumns' type. This type will be removed in a future release.", true)]
		public abstract class VisionDataColumnsConsts : global::Com.Zenteza.Warren.Model.VisionDataDBAdapter.VisionDataColumns {
			private VisionDataColumnsConsts ()
			{
			}
		}

		/// <summary>
		/// Shared JNI member cache for this Java class, exposed through the JniPeerMembers
		/// override.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/model/VisionDataDBAdapter", typeof (VisionDataDBAdapter));
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle on the first read and reuses it afterwards.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zenteza/warren/model/VisionDataDBAdapter", ref java_class_handle);
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (VisionDataDBAdapter); }
		}

		/// <summary>
		/// Used when an existing Java object needs a managed wrapper; transfer says who owns the
		/// incoming reference.
		/// </summary>
		protected VisionDataDBAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb_fromContentValues_Landroid_content_ContentValues_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the JNI delegate for n_FromContentValues once; the Register attribute on
		/// FromContentValues names this method so the runtime can find it.
		/// </summary>
		static Delegate GetFromContentValues_Landroid_content_ContentValues_Handler ()
		{
			if (cb_fromContentValues_Landroid_content_ContentValues_ == null)
				cb_fromContentValues_Landroid_content_ContentValues_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_FromContentValues_Landroid_content_ContentValues_);
			return cb_fromContentValues_Landroid_content_ContentValues_;
		}

		/// <summary>
		/// Calls from Java land here: the adapter and ContentValues handles are wrapped without
		/// taking ownership, the virtual method runs, and the VisionData result goes back as a
		/// fresh local reference.
		/// </summary>
		static IntPtr n_FromContentValues_Landroid_content_ContentValues_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zenteza.Warren.Model.VisionDataDBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.VisionDataDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.ContentValues p0 = global::Java.Lang.Object.GetObject<global::Android.Content.ContentValues> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Zenteza.Warren.Model.VisionData __ret = __this.FromContentValues (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionDataDBAdapter']/constructor[@name='VisionDataDBAdapter' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe VisionDataDBAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already attached to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				 			// A managed subclass is created through its own Java type from
				 			// GetType(); the exact type instead uses class_ref with id_ctor, which
				 			// is looked up once.
				 			if (GetType () != typeof (VisionDataDBAdapter)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V", null),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_fromContentValues_Landroid_content_ContentValues_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionDataDBAdapter']/method[@name='fromContentValues' and count(parameter)=1 and parameter[1][@type='android.content.ContentValues']]"
		[Register ("fromContentValues", "(Landroid/content/ContentValues;)Lcom/zenteza/warren/model/VisionData;", "GetFromContentValues_Landroid_content_ContentValues_Handler")]
		public virtual unsafe global::Com.Zenteza.Warren.Model.VisionData FromContentValues (global::Android.Content.ContentValues p0)
		{
			if (id_fromContentValues_Landroid_content_ContentValues_ == IntPtr.Zero)
				id_fromContentValues_Landroid_content_ContentValues_ = JNIEnv.GetMethodID (class_ref, "fromContentValues", "(Landroid/content/ContentValues;)Lcom/zenteza/warren/model/VisionData;");
			// The ContentValues gets its own local reference for the call, and the finally deletes
			// it even if the Java method throws.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Through TransferLocalRef, the returned VisionData wrapper takes over the local
				// reference from CallObjectMethod.
				global::Com.Zenteza.Warren.Model.VisionData __ret = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.VisionData> (JNIEnv.CallObjectMethod (Handle, id_fromContentValues_Landroid_content_ContentValues_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_tableName;
#pragma warning disable 0169
		static Delegate GetTableNameHandler ()
		{
			if (cb_tableName == null)
				cb_tableName = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_TableName);
			return cb_tableName;
		}

		static IntPtr n_TableName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.Model.VisionDataDBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.VisionDataDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string __ret = __this.TableName ();
			// NewString turns the managed result into a Java string that is handed back to the
			// Java caller.
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		static IntPtr id_tableName;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionDataDBAdapter']/method[@name='tableName' and count(parameter)=0]"
		[Register ("tableName", "()Ljava/lang/String;", "GetTableNameHandler")]
		public virtual unsafe string TableName ()
		{
			if (id_tableName == IntPtr.Zero)
				id_tableName = JNIEnv.GetMethodID (class_ref, "tableName", "()Ljava/lang/String;");
			try {
				// The Java string result is copied into a managed string and its local reference
				// is released.
				string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_tableName), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
			}
		}

		static Delegate cb_toContentValues_Lcom_zenteza_warren_model_VisionData_;
#pragma warning disable 0169
		static Delegate GetToContentValues_Lcom_zenteza_warren_model_VisionData_Handler ()
		{
			if (cb_toContentValues_Lcom_zenteza_warren_model_VisionData_ == null)
				cb_toContentValues_Lcom_zenteza_warren_model_VisionData_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ToContentValues_Lcom_zenteza_warren_model_VisionData_);
			return cb_toContentValues_Lcom_zenteza_warren_model_VisionData_;
		}

		static IntPtr n_ToContentValues_Lcom_zenteza_warren_model_VisionData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zenteza.Warren.Model.VisionDataDBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.VisionDataDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both arguments are wrapped with DoNotTransfer because the Java caller keeps
			// ownership of them.
			global::Com.Zenteza.Warren.Model.VisionData p0 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.VisionData> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.ContentValues __ret = __this.ToContentValues (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static IntPtr id_toContentValues_Lcom_zenteza_warren_model_VisionData_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionDataDBAdapter']/method[@name='toContentValues' and count(parameter)=1 and parameter[1][@type='com.zenteza.warren.model.VisionData']]"
		[Register ("toContentValues", "(Lcom/zenteza/warren/model/VisionData;)Landroid/content/ContentValues;", "GetToContentValues_Lcom_zenteza_warren_model_VisionData_Handler")]
		public virtual unsafe global::Android.Content.ContentValues ToContentValues (global::Com.Zenteza.Warren.Model.VisionData p0)
		{
			if (id_toContentValues_Lcom_zenteza_warren_model_VisionData_ == IntPtr.Zero)
				id_toContentValues_Lcom_zenteza_warren_model_VisionData_ = JNIEnv.GetMethodID (class_ref, "toContentValues", "(Lcom/zenteza/warren/model/VisionData;)Landroid/content/ContentValues;");
			try {
				JValue* __args = stackalloc JValue [1];
				// p0 is passed to JValue directly with no extra local reference; GC.KeepAlive in
				// finally keeps its wrapper alive until the Java call returns.
				__args [0] = new JValue (p0);
				global::Android.Content.ContentValues __ret = global::Java.Lang.Object.GetObject<global::Android.Content.ContentValues> (JNIEnv.CallObjectMethod (Handle, id_toContentValues_Lcom_zenteza_warren_model_VisionData_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Explicit IDBAdapter interface implementation
		global::Java.Lang.Object global::Com.Zenteza.Warren.Persistence.IDBAdapter.FromContentValues (global::Android.Content.ContentValues p0)
		{
			// JavaCast widens the VisionData result to the Java.Lang.Object that the interface
			// returns.
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (this.FromContentValues (p0));
		}

		// Explicit IDBAdapter interface implementation
		global::Android.Content.ContentValues global::Com.Zenteza.Warren.Persistence.IDBAdapter.ToContentValues (global::Java.Lang.Object p0)
		{
			// An argument that is not a VisionData fails in JavaCast before any Java method is
			// called.
			return this.ToContentValues (global::Java.Interop.JavaObjectExtensions.JavaCast<global::Com.Zenteza.Warren.Model.VisionData> (p0));
		}

	}
}
