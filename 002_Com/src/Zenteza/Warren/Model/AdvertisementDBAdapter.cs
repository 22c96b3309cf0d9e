/*
 * Gives .NET code the schema of the advertisement SQLite table. The nested AdvertisementColumns
 * constants hold each column name, and CreateAdvertisementTableQuery holds the CREATE TABLE
 * statement: an autoincrement _id row key, a unique item_id and no NOT NULL constraints. Around
 * that sits a JNI wrapper over a Java object of the same name, resolved through the static
 * _members table. Managed code reaches Java through TableName, which invokes the Java tableName
 * method. Java reaches managed code through the handler from GetTableNameHandler, which lands in
 * n_TableName and then in the virtual TableName, so a managed override answers Java callers too.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Zenteza.Warren.Model {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='AdvertisementDBAdapter']"
	[global::Android.Runtime.Register ("com/zenteza/warren/model/AdvertisementDBAdapter", DoNotGenerateAcw=true)]
	public partial class AdvertisementDBAdapter : global::Java.Lang.Object {
		[global::Android.Runtime.Register ("com/zenteza/warren/model/AdvertisementDBAdapter$AdvertisementColumns", DoNotGenerateAcw=true)]
		public abstract partial class AdvertisementColumns : global::Java.Lang.Object {
			/// <summary>
			/// Each value is the literal column name written in CreateAdvertisementTableQuery. The
			/// two are not linked, so a rename must change both, or queries fail on an unknown
			/// column.
			/// </summary>
			[global::Android.Runtime.Register ("COLUMN_AD_CONFIG")]
			public const string ColumnAdConfig = (string) "ad_config";
			[global::Android.Runtime.Register ("COLUMN_AD_MARKET_ID")]
			public const string ColumnAdMarketId = (string) "ad_market_id";
			/// <summary>
			/// ad_request_start_time, asset_download_timestamp, asset_download_duration,
			/// tt_download, expire_time and delay are NUMERIC in the table definition, so SQLite
			/// stores whole-number values written to them as integers rather than text.
			/// </summary>
			[global::Android.Runtime.Register ("COLUMN_AD_REQUEST_START_TIMESTAMP")]
			public const string ColumnAdRequestStartTimestamp = (string) "ad_request_start_time";
			[global::Android.Runtime.Register ("COLUMN_AD_TOKEN")]
			public const string ColumnAdToken = (string) "ad_token";
			[global::Android.Runtime.Register ("COLUMN_AD_TYPE")]
			public const string ColumnAdType = (string) "ad_type";
			[global::Android.Runtime.Register ("COLUMN_APP_ID")]
			public const string ColumnAppId = (string) "app_id";
			[global::Android.Runtime.Register ("COLUMN_ASSET_DOWNLOAD_DURATION")]
			public const string ColumnAssetDownloadDuration = (string) "asset_download_duration";
			[global::Android.Runtime.Register ("COLUMN_ASSET_DOWNLOAD_TIMESTAMP")]
			public const string ColumnAssetDownloadTimestamp = (string) "asset_download_timestamp";
			[global::Android.Runtime.Register ("COLUMN_BID_TOKEN")]
			public const string ColumnBidToken = (string) "bid_token";
			/// <summary>
			/// cacheable_assets, checkpoints, mraid_files, template_settings and every *_urls
			/// column are TEXT, and a cell holds one value. A list or map kept there must be
			/// written as a single string and parsed back on read.
			/// </summary>
			[global::Android.Runtime.Register ("COLUMN_CACHEABLE_ASSETS")]
			public const string ColumnCacheableAssets = (string) "cacheable_assets";
			[global::Android.Runtime.Register ("COLUMN_CAMPAIGN")]
			public const string ColumnCampaign = (string) "campaign";
			[global::Android.Runtime.Register ("COLUMN_CHEKPOINTS")]
			public const string ColumnChekpoints = (string) "checkpoints";
			[global::Android.Runtime.Register ("COLUMN_CLICK_URLS")]
			public const string ColumnClickUrls = (string) "click_urls";
			[global::Android.Runtime.Register ("COLUMN_CLOSE_URLS")]
			public const string ColumnCloseUrls = (string) "close_urls";
			[global::Android.Runtime.Register ("COLUMN_COUNTDOWN")]
			public const string ColumnCountdown = (string) "countdown";
			[global::Android.Runtime.Register ("COLUMN_CTA_CLICK_AREA")]
			public const string ColumnCtaClickArea = (string) "cta_click_area";
			[global::Android.Runtime.Register ("COLUMN_CTA_DESTINATION_URL")]
			public const string ColumnCtaDestinationUrl = (string) "cta_destination_url";
			/// <summary>
			/// cta_overlay_enabled, requires_non_market_install and column_enable_om_sdk are
			/// declared SHORT. SHORT matches no SQLite type keyword, so these columns take NUMERIC
			/// affinity.
			/// </summary>
			[global::Android.Runtime.Register ("COLUMN_CTA_OVERLAY_ENABLED")]
			public const string ColumnCtaOverlayEnabled = (string) "cta_overlay_enabled";
			[global::Android.Runtime.Register ("COLUMN_CTA_URL")]
			public const string ColumnCtaUrl = (string) "cta_url";
			[global::Android.Runtime.Register ("COLUMN_DELAY")]
			public const string ColumnDelay = (string) "delay";
			/// <summary>
			/// This value and the one for COLUMN_OM_SDK_EXTRA_VAST are the only ones that keep a
			/// column_ prefix inside the stored name, and the table definition uses the same
			/// spelling.
			/// </summary>
			[global::Android.Runtime.Register ("COLUMN_ENABLE_OM_SDK")]
			public const string ColumnEnableOmSdk = (string) "column_enable_om_sdk";
			[global::Android.Runtime.Register ("COLUMN_EXPIRE_TIME")]
			public const string ColumnExpireTime = (string) "expire_time";
			[global::Android.Runtime.Register ("COLUMN_MD5")]
			public const string ColumnMd5 = (string) "md5";
			[global::Android.Runtime.Register ("COLUMN_MRAID_FILES")]
			public const string ColumnMraidFiles = (string) "mraid_files";
			[global::Android.Runtime.Register ("COLUMN_MUTE_URLS")]
			public const string ColumnMuteUrls = (string) "mute_urls";
			[global::Android.Runtime.Register ("COLUMN_OM_SDK_EXTRA_VAST")]
			public const string ColumnOmSdkExtraVast = (string) "column_om_sdk_extra_vast";
			[global::Android.Runtime.Register ("COLUMN_PLACEMENT_ID")]
			public const string ColumnPlacementId = (string) "placement_id";
			[global::Android.Runtime.Register ("COLUMN_POSTROLL_BUNDLE_URL")]
			public const string ColumnPostrollBundleUrl = (string) "postroll_bundle_url";
			[global::Android.Runtime.Register ("COLUMN_POSTROLL_CLICK_URLS")]
			public const string ColumnPostrollClickUrls = (string) "postroll_click_urls";
			[global::Android.Runtime.Register ("COLUMN_POSTROLL_VIEW_URLS")]
			public const string ColumnPostrollViewUrls = (string) "postroll_view_urls";
			[global::Android.Runtime.Register ("COLUMN_REQUIRES_NON_MARKET_INSTALL")]
			public const string ColumnRequiresNonMarketInstall = (string) "requires_non_market_install";
			[global::Android.Runtime.Register ("COLUMN_RETRY_COUNT")]
			public const string ColumnRetryCount = (string) "retry_count";
			[global::Android.Runtime.Register ("COLUMN_SHOW_CLOSE_DELAY")]
			public const string ColumnShowCloseDelay = (string) "show_close_delay";
			[global::Android.Runtime.Register ("COLUMN_SHOW_CLOSE_INCENTIVISED")]
			public const string ColumnShowCloseIncentivised = (string) "show_close_incentivized";
			[global::Android.Runtime.Register ("COLUMN_STATE")]
			public const string ColumnState = (string) "state";
			/// <summary>
			/// TEMPLATE_ID and TEMPLATE_TYPE are upper case in both the constant and the table
			/// definition. SQLite compares column names without regard to ASCII case, so
			/// template_id would also find this column.
			/// </summary>
			[global::Android.Runtime.Register ("COLUMN_TEMPLATE_ID")]
			public const string ColumnTemplateId = (string) "TEMPLATE_ID";
			[global::Android.Runtime.Register ("COLUMN_TEMPLATE_SETTINGS")]
			public const string ColumnTemplateSettings = (string) "template_settings";
			[global::Android.Runtime.Register ("COLUMN_TEMPLATE_TYPE")]
			public const string ColumnTemplateType = (string) "TEMPLATE_TYPE";
			[global::Android.Runtime.Register ("COLUMN_TEMPLATE_URL")]
			public const string ColumnTemplateUrl = (string) "template_url";
			[global::Android.Runtime.Register ("COLUMN_TT_DOWNLOAD")]
			public const string ColumnTtDownload = (string) "tt_download";
			[global::Android.Runtime.Register ("COLUMN_UNMUTE_URLS")]
			public const string ColumnUnmuteUrls = (string) "unmute_urls";
			[global::Android.Runtime.Register ("COLUMN_VIDEO_CLICK_URLS")]
			public const string ColumnVideoClickUrls = (string) "video_click_urls";
			[global::Android.Runtime.Register ("COLUMN_VIDEO_HEIGHT")]
			public const string ColumnVideoHeight = (string) "video_height";
			[global::Android.Runtime.Register ("COLUMN_VIDEO_IDENTIFIER")]
			public const string ColumnVideoIdentifier = (string) "video_identifier";
			[global::Android.Runtime.Register ("COLUMN_VIDEO_URL")]
			public const string ColumnVideoUrl = (string) "video_url";
			[global::Android.Runtime.Register ("COLUMN_VIDEO_WIDTH")]
			public const string ColumnVideoWidth = (string) "video_width";
			/// <summary>
			/// This is the table name as written in the table definition. The TableName instance
			/// method asks the Java object instead and is not tied to this constant.
			/// </summary>
			[global::Android.Runtime.Register ("TABLE_NAME")]
			public const string TableName = (string) "advertisement";
			/// <summary>
			/// item_id is UNIQUE, so a plain insert that repeats an existing value fails with a
			/// constraint error. The autoincrement _id row key has no constant here.
			/// </summary>
			[global::Android.Runtime.Register ("COLUMN_IDENTIFIER")]
			public const string ColumnIdentifier = (string) "item_id";

			/// <summary>
			/// Because the class is abstract and this constructor internal, outside code is limited
			/// to reading the constants.
			/// </summary>
			internal AdvertisementColumns ()
			{
			}
		}

		[global::Android.Runtime.Register ("com/zenteza/warren/model/AdvertisementDBAdapter$AdvertisementColumns", DoNotGenerateAcw=true)]
		[global::System.ObsoleteAttribute ("Use the \u0027AdvertisementColumns\u0027 type. This type will be removed in a future release.", true)]
		public abstract partial class AdvertisementColumnsConsts : global::Com.Zenteza.Warren.Model.AdvertisementDBAdapter.AdvertisementColumns {

			/// <summary>
			/// Marked obsolete as an error, so referring to this alias fails to compile. The
			/// private constructor blocks subclasses.
			/// </summary>
			private AdvertisementColumnsConsts ()
			{
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='AdvertisementDBAdapter']/field[@name='CREATE_ADVERTISEMENT_TABLE_QUERY']"
		[global::Android.Runtime.Register ("CREATE_ADVERTISEMENT_TABLE_QUERY")]
		public const string CreateAdvertisementTableQuery = (string) "CREATE TABLE IF NOT EXISTS advertisement(_id INTEGER PRIMARY KEY AUTOINCREMENT,  item_id TEXT UNIQUE, ad_config TEXT,ad_type INT, expire_time NUMERIC, delay NUMERIC, show_close_delay INT, show_close_incentivized INT, countdown INT, video_height INT, video_width INT, cta_overlay_enabled SHORT, cta_click_area NUMERIC, retry_count INT, requires_non_market_install SHORT, app_id TEXT, campaign TEXT, video_url TEXT, md5 TEXT, postroll_bundle_url TEXT, cta_destination_url TEXT, cta_url TEXT, ad_token TEXT, video_identifier TEXT, mute_urls TEXT, unmute_urls TEXT, close_urls TEXT, postroll_click_urls TEXT, postroll_view_urls TEXT, click_urls TEXT, video_click_urls TEXT, template_url TEXT, TEMPLATE_ID TEXT, TEMPLATE_TYPE TEXT, ad_market_id TEXT,bid_token TEXT,  checkpoints TEXT, template_settings TEXT, mraid_files TEXT, cacheable_assets TEXT, state INT, placement_id TEXT, tt_download NUMERIC,asset_download_timestamp NUMERIC,asset_download_duration NUMERIC,ad_request_start_time NUMERIC,column_enable_om_sdk SHORT,column_om_sdk_extra_vast TEXT)";
		/// <summary>
		/// Cached so the JNI registration delegate is built once, on the first GetTableNameHandler
		/// call, and then reused.
		/// </summary>
		static Delegate cb_tableName;
#pragma warning disable 0169
		static Delegate GetTableNameHandler ()
		{
			if (cb_tableName == null)
				cb_tableName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TableName); // DEBUG IGNORE
			return cb_tableName;
		}

		/// <summary>
		/// Java-to-managed bridge for tableName. GetObject looks up the wrapper with DoNotTransfer
		/// because the incoming reference belongs to the caller. Then the virtual TableName runs,
		/// and its result goes back as a new Java string.
		/// </summary>
		static IntPtr n_TableName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.Model.AdvertisementDBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.AdvertisementDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer); // DEBUG IGNORE
			return JNIEnv.NewString (__this.TableName ());
		}
#pragma warning restore 0169

		/// <summary>
		/// JNI handle of the Java class, taken from the shared _members table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType below also read from _members, so all three describe
		/// the same Java class and .NET type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java instance that already exists. transfer says whether
		/// this wrapper takes over the reference.
		/// </summary>
		protected AdvertisementDBAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The JNI class name must match the one in the Register attribute, since every method
		/// lookup in this class goes through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/model/AdvertisementDBAdapter", typeof (AdvertisementDBAdapter));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='AdvertisementDBAdapter']/constructor[@name='AdvertisementDBAdapter' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AdvertisementDBAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, a Java object is already bound, and creating another
			// would replace it.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() rather than the declared type lets a managed subclass create its own
				// Java peer. TransferLocalRef makes this wrapper the owner of the new reference
				// before FinishCreateInstance runs the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle,  JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("tableName", "()Ljava/lang/String;", "GetTableNameHandler")]
		public virtual unsafe string TableName ()
		{
			// The method is looked up by name plus JNI signature at call time, so a mismatch with
			// the Java side shows up only when this runs.
			const string __id = "tableName.()Ljava/lang/String;";

			try {
				// The call goes through the Java object, so the result comes from the Java
				// tableName. TransferLocalRef frees the returned local reference once it is copied
				// into a .NET string.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
