/*
 * Lets .NET code use a Java class that turns Report objects into Android ContentValues rows for a
 * SQLite table named report, and back again, through JNI. Each managed call to FromContentValues,
 * ToContentValues or TableName looks up its Java method ID once, keeps it in a static field, and
 * invokes it on this object's Handle. Each n_ callback runs the other way, so a call made from
 * Java reaches the virtual managed method and any override. The explicit IDBAdapter members
 * forward to the typed methods through casts, and ReportColumns names the columns that
 * CreateReportTableQuery defines.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Model
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='ReportDBAdapter']"
	[global::Android.Runtime.Register("com/zenteza/warren/model/ReportDBAdapter", DoNotGenerateAcw=true)]
	public class ReportDBAdapter : global::Java.Lang.Object, global::Com.Zenteza.Warren.Persistence.IDBAdapter
	{

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='ReportDBAdapter']/field[@name='CREATE_REPORT_TABLE_QUERY']"
		[Register ("CREATE_REPORT_TABLE_QUERY")]
		public const string CreateReportTableQuery = "CREATE TABLE IF NOT EXISTS report(_id INTEGER PRIMARY KEY AUTOINCREMENT, item_id TEXT UNIQUE,appId TEXT, placementId TEXT, adToken TEXT, incentivized SHORT, header_bidding SHORT, adStartTime NUMERIC, url TEXT, ad_duration NUMERIC, tt_download NUMERIC, campaign TEXT, videoViewed NUMERIC, ad_type TEXT, template_id TEXT, was_CTAC_licked SHORT, clicked_through TEXT, errors TEXT, user_actions TEXT, user_id TEXT, ordinal INT, videoLength NUMERIC, status INT, ad_size TEXT, init_timestamp NUMERIC, asset_download_duration NUMERIC)";

		// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='ReportDBAdapter.ReportColumns']"
		[global::Android.Runtime.Register ("com/zenteza/warren/model/ReportDBAdapter$ReportColumns", DoNotGenerateAcw=true)]
		public abstract class ReportColumns : global::Java.Lang.Object {

			/// <summary>
			/// Every constant in ReportColumns names a column of CreateReportTableQuery and has to
			/// keep that exact spelling, so that SQL or ContentValues built from these names
			/// address existing columns; ad_duration is declared NUMERIC there.
			/// </summary>
			[Register ("COLUMN_AD_DURATION")]
			public const string ColumnAdDuration = "ad_duration";

			[Register ("COLUMN_AD_SIZE")]
			public const string ColumnAdSize = "ad_size";

			/// <summary>
			/// adStartTime, like appId, placementId, adToken and videoLength, is camelCase while
			/// most other columns are snake_case, so each name has to be copied as written rather
			/// than derived from a pattern.
			/// </summary>
			[Register ("COLUMN_AD_START_TIME")]
			public const string ColumnAdStartTime = "adStartTime";

			[Register ("COLUMN_AD_TOKEN")]
			public const string ColumnAdToken = "adToken";

			[Register ("COLUMN_AD_TYPE")]
			public const string ColumnAdType = "ad_type";

			[Register ("COLUMN_APP_ID")]
			public const string ColumnAppId = "appId";

			/// <summary>
			/// asset_download_duration and init_timestamp are NUMERIC columns placed at the end of
			/// the table definition.
			/// </summary>
			[Register ("COLUMN_ASSET_DOWNLOAD_DURATION")]
			public const string ColumnAssetDownloadDuration = "asset_download_duration";

			[Register ("COLUMN_CAMPAIGN")]
			public const string ColumnCampaign = "campaign";

			[Register ("COLUMN_CLICKED_THROUGH")]
			public const string ColumnClickedThrough = "clicked_through";

			[Register ("COLUMN_ERRORS")]
			public const string ColumnErrors = "errors";

			/// <summary>
			/// header_bidding and incentivized are declared SHORT, a type name that SQLite's
			/// affinity rules map to NUMERIC affinity, so integer flags written there are stored as
			/// integers.
			/// </summary>
			[Register ("COLUMN_HEADERBIDDING")]
			public const string ColumnHeaderbidding = "header_bidding";

			[Register ("COLUMN_INCENTIVIZED")]
			public const string ColumnIncentivized = "incentivized";

			[Register ("COLUMN_INIT_TIMESTAMP")]
			public const string ColumnInitTimestamp = "init_timestamp";

			[Register ("COLUMN_ORDINAL")]
			public const string ColumnOrdinal = "ordinal";

			[Register ("COLUMN_PLACEMENT_ID")]
			public const string ColumnPlacementId = "placementId";

			/// <summary>
			/// The status column is declared INT, which gives it integer affinity in SQLite.
			/// </summary>
			[Register ("COLUMN_REPORT_STATUS")]
			public const string ColumnReportStatus = "status";

			[Register ("COLUMN_TEMPATE_ID")]
			public const string ColumnTempateId = "template_id";

			[Register ("COLUMN_TT_DOWNLOAD")]
			public const string ColumnTtDownload = "tt_download";

			[Register ("COLUMN_URL")]
			public const string ColumnUrl = "url";

			[Register ("COLUMN_USER_ACTIONS")]
			public const string ColumnUserActions = "user_actions";

			[Register ("COLUMN_USER_ID")]
			public const string ColumnUserId = "user_id";

			[Register ("COLUMN_VIDEO_LENGTH")]
			public const string ColumnVideoLength = "videoLength";

			[Register ("COLUMN_VIDEO_VIEWED")]
			public const string ColumnVideoViewed = "videoViewed";

			[Register ("COLUMN_WAS_CTA_CLICKED")]
			public const string ColumnWasCtaClicked = "was_CTAC_licked";

			/// <summary>
			/// Matches the table name in CreateReportTableQuery; the adapter's TableName() method
			/// asks the Java object instead of reading this constant.
			/// </summary>
			[Register ("TABLE_NAME")]
			public const string TableName = "report";

			/// <summary>
			/// Besides _id, item_id is the only constrained column: UNIQUE means two rows cannot
			/// share a non-null item_id, while SQLite still permits several rows whose item_id is
			/// NULL.
			/// </summary>
			[Register ("COLUMN_IDENTIFIER")]
			public const string ColumnIdentifier = "item_id";

			/// <summary>
			/// The internal constructor together with abstract means code outside this assembly can
			/// neither create nor subclass ReportColumns, so it serves only as a holder of
			/// constants.
			/// </summary>
			internal ReportColumns ()
			{
			}
		}

		/// <summary>
		/// Registered under the same Java name as ReportColumns; the Obsolete attribute with error
		/// set to true turns any reference into a compile error, and the private constructor blocks
		/// instances.
		/// </summary>
		[global::Android.Runtime.Register ("com/zenteza/warren/model/ReportDBAdapter$ReportColumns", DoNotGenerateAcw=true)]
		[global::System.ObsoleteAttribute ("Use the 'ReportColumns' type. This type will be removed in a future release.", true)]
		public abstract class ReportColumnsConsts : global::Com.Zenteza.Warren.Model.ReportDBAdapter.ReportColumns {
			private ReportColumnsConsts ()
			{
			}
		}

		/// <summary>
		/// JNI member cache for the Java class, returned by the JniPeerMembers override so runtime
		/// lookups resolve against this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/model/ReportDBAdapter", typeof (ReportDBAdapter));
		/// <summary>
		/// Starts as IntPtr.Zero; class_ref passes it by ref to FindClass, which fills it on first
		/// use so later reads reuse the same class reference.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zenteza/warren/model/ReportDBAdapter", ref java_class_handle);
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the runtime the Java class and managed type at
		/// which this binding sits, which it compares with the object's actual type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (ReportDBAdapter); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// passed reference or leaves it with the caller.
		/// </summary>
		protected ReportDBAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Filled on first request by the handler below and reused after that.
		/// </summary>
		static Delegate cb_fromContentValues_Landroid_content_ContentValues_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on FromContentValues, so the runtime can look it up by
		/// that name to obtain the delegate for n_FromContentValues.
		/// </summary>
		static Delegate GetFromContentValues_Landroid_content_ContentValues_Handler ()
		{
			if (cb_fromContentValues_Landroid_content_ContentValues_ == null)
				cb_fromContentValues_Landroid_content_ContentValues_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_FromContentValues_Landroid_content_ContentValues_);
			return cb_fromContentValues_Landroid_content_ContentValues_;
		}

		/// <summary>
		/// Entry point from Java: both handles are wrapped with DoNotTransfer because the Java
		/// caller still owns them, the virtual FromContentValues runs, and the Report comes back as
		/// a new local reference for Java.
		/// </summary>
		static IntPtr n_FromContentValues_Landroid_content_ContentValues_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zenteza.Warren.Model.ReportDBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.ReportDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.ContentValues p0 = global::Java.Lang.Object.GetObject<global::Android.Content.ContentValues> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Zenteza.Warren.Model.Report __ret = __this.FromContentValues (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID of the no-argument Java constructor, looked up once on the direct path and
		/// then reused.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='ReportDBAdapter']/constructor[@name='ReportDBAdapter' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ReportDBAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Handle that is already set means a Java object exists and this wrapper is being
			// attached to it, so creating a second instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				 			// For a managed subclass the Java instance is made from that
				 			// subclass's own type found by GetType(); only an exact
				 			// ReportDBAdapter uses class_ref with the cached constructor ID.
				 			if (GetType () != typeof (ReportDBAdapter)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V", null),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// The new local reference goes to SetHandle with TransferLocalRef before
			// FinishCreateInstance runs, so this wrapper owns it from this point on.
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}

		static IntPtr id_fromContentValues_Landroid_content_ContentValues_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='ReportDBAdapter']/method[@name='fromContentValues' and count(parameter)=1 and parameter[1][@type='android.content.ContentValues']]"
		[Register ("fromContentValues", "(Landroid/content/ContentValues;)Lcom/zenteza/warren/model/Report;", "GetFromContentValues_Landroid_content_ContentValues_Handler")]
		public virtual unsafe global::Com.Zenteza.Warren.Model.Report FromContentValues (global::Android.Content.ContentValues p0)
		{
			// The method ID is looked up on the first call only; the signature string must match
			// the Java method exactly or GetMethodID fails.
			if (id_fromContentValues_Landroid_content_ContentValues_ == IntPtr.Zero)
				id_fromContentValues_Landroid_content_ContentValues_ = JNIEnv.GetMethodID (class_ref, "fromContentValues", "(Landroid/content/ContentValues;)Lcom/zenteza/warren/model/Report;");
			// p0 gets its own local reference for the call, deleted in finally whether the Java
			// call returns or throws, so repeated calls do not accumulate local references.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// TransferLocalRef lets the returned Report wrapper take over the local reference
				// that CallObjectMethod produced.
				global::Com.Zenteza.Warren.Model.Report __ret = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.Report> (JNIEnv.CallObjectMethod (Handle, id_fromContentValues_Landroid_content_ContentValues_, __args), JniHandleOwnership.TransferLocalRef);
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
			global::Com.Zenteza.Warren.Model.ReportDBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.ReportDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is converted to a new Java string and returned to the Java
			// caller.
			string __ret = __this.TableName ();
			return JNIEnv.NewString (__ret);
		}
#pragma warning restore 0169

		static IntPtr id_tableName;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='ReportDBAdapter']/method[@name='tableName' and count(parameter)=0]"
		[Register ("tableName", "()Ljava/lang/String;", "GetTableNameHandler")]
		public virtual unsafe string TableName ()
		{
			if (id_tableName == IntPtr.Zero)
				id_tableName = JNIEnv.GetMethodID (class_ref, "tableName", "()Ljava/lang/String;");
			try {
				// GetString with TransferLocalRef copies the returned Java string and releases its
				// local reference.
				string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_tableName), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
			}
		}

		static Delegate cb_toContentValues_Lcom_zenteza_warren_model_Report_;
#pragma warning disable 0169
		static Delegate GetToContentValues_Lcom_zenteza_warren_model_Report_Handler ()
		{
			if (cb_toContentValues_Lcom_zenteza_warren_model_Report_ == null)
				cb_toContentValues_Lcom_zenteza_warren_model_Report_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ToContentValues_Lcom_zenteza_warren_model_Report_);
			return cb_toContentValues_Lcom_zenteza_warren_model_Report_;
		}

		static IntPtr n_ToContentValues_Lcom_zenteza_warren_model_Report_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zenteza.Warren.Model.ReportDBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.ReportDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Zenteza.Warren.Model.Report p0 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.Report> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.ContentValues __ret = __this.ToContentValues (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		static IntPtr id_toContentValues_Lcom_zenteza_warren_model_Report_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='ReportDBAdapter']/method[@name='toContentValues' and count(parameter)=1 and parameter[1][@type='com.zenteza.warren.model.Report']]"
		[Register ("toContentValues", "(Lcom/zenteza/warren/model/Report;)Landroid/content/ContentValues;", "GetToContentValues_Lcom_zenteza_warren_model_Report_Handler")]
		public virtual unsafe global::Android.Content.ContentValues ToContentValues (global::Com.Zenteza.Warren.Model.Report p0)
		{
			if (id_toContentValues_Lcom_zenteza_warren_model_Report_ == IntPtr.Zero)
				id_toContentValues_Lcom_zenteza_warren_model_Report_ = JNIEnv.GetMethodID (class_ref, "toContentValues", "(Lcom/zenteza/warren/model/Report;)Landroid/content/ContentValues;");
			try {
				JValue* __args = stackalloc JValue [1];
				// Unlike FromContentValues, p0 is passed to JValue directly without a separate
				// local reference; GC.KeepAlive in finally keeps its wrapper from being collected
				// until the Java call is done.
				__args [0] = new JValue (p0);
				global::Android.Content.ContentValues __ret = global::Java.Lang.Object.GetObject<global::Android.Content.ContentValues> (JNIEnv.CallObjectMethod (Handle, id_toContentValues_Lcom_zenteza_warren_model_Report_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Explicit IDBAdapter interface implementation
		global::Java.Lang.Object global::Com.Zenteza.Warren.Persistence.IDBAdapter.FromContentValues (global::Android.Content.ContentValues p0)
		{
			// The interface requires a Java.Lang.Object result, so the typed Report is widened
			// through JavaCast.
			return global::Java.Interop.JavaObjectExtensions.JavaCast<global::Java.Lang.Object> (this.FromContentValues (p0));
		}

		// Explicit IDBAdapter interface implementation
		global::Android.Content.ContentValues global::Com.Zenteza.Warren.Persistence.IDBAdapter.ToContentValues (global::Java.Lang.Object p0)
		{
			// The untyped argument is cast to Report by JavaCast before the typed overload runs,
			// so an object whose Java class is not Report fails at the cast instead of reaching
			// the Java method.
			return this.ToContentValues (global::Java.Interop.JavaObjectExtensions.JavaCast<global::Com.Zenteza.Warren.Model.Report> (p0));
		}

	}
}
