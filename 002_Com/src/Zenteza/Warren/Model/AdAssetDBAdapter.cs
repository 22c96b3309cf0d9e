/*
 * Describes the adAsset SQLite table to .NET. The nested AdAssetColumns constants name its
 * columns, and CreateAssetTableQuery holds the statement that creates it. The rest wraps a Java
 * object through the static _members table. Its constructor creates that object, and TableName
 * calls the Java tableName method. Calls from Java come back through GetTableNameHandler and
 * n_TableName into the virtual TableName, so a managed override is what Java callers see.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Zenteza.Warren.Model {
	[global::Android.Runtime.Register ("com/zenteza/warren/model/AdAssetDBAdapter", DoNotGenerateAcw=true)]
	public partial class AdAssetDBAdapter : global::Java.Lang.Object {
		[global::Android.Runtime.Register ("com/zenteza/warren/model/AdAssetDBAdapter$AdAssetColumns", DoNotGenerateAcw=true)]
		public abstract partial class AdAssetColumns : global::Java.Lang.Object {

			/// <summary>
			/// Each value is the literal column name written in CreateAssetTableQuery. The
			/// constants and the query text are not linked, so renaming one side alone leaves
			/// queries naming a column that does not exist.
			/// </summary>
			[global::Android.Runtime.Register ("COLUMN_AD_ID")]
			public const string ColumnAdId = (string) "ad_identifier";

			[global::Android.Runtime.Register ("COLUMN_FILE_SIZE")]
			public const string ColumnFileSize = (string) "file_size";

			[global::Android.Runtime.Register ("COLUMN_FILE_STATUS")]
			public const string ColumnFileStatus = (string) "file_status";

			[global::Android.Runtime.Register ("COLUMN_FILE_TYPE")]
			public const string ColumnFileType = (string) "file_type";

			[global::Android.Runtime.Register ("COLUMN_LOCAL_PATH")]
			public const string ColumnLocalPath = (string) "local_path";

			[global::Android.Runtime.Register ("COLUMN_PARENT_ID")]
			public const string ColumnParentId = (string) "paren_id";

			[global::Android.Runtime.Register ("COLUMN_RETRY_COUNT")]
			public const string ColumnRetryCount = (string) "retry_count";

			[global::Android.Runtime.Register ("COLUMN_RETRY_ERROR")]
			public const string ColumnRetryError = (string) "retry_error";

			[global::Android.Runtime.Register ("COLUMN_SERVER_PATH")]
			public const string ColumnServerPath = (string) "server_path";

			[global::Android.Runtime.Register ("TABLE_NAME")]
			public const string TableName = (string) "adAsset";

			[global::Android.Runtime.Register ("COLUMN_IDENTIFIER")]
			public const string ColumnIdentifier = (string) "item_id";

			/// <summary>
			/// The class is abstract and its constructor internal, so code outside this assembly
			/// can read these constants but cannot create or derive from the type.
			/// </summary>
			internal AdAssetColumns ()
			{
			}
		}

		[global::Android.Runtime.Register ("com/zenteza/warren/model/AdAssetDBAdapter$AdAssetColumns", DoNotGenerateAcw=true)]
		[global::System.ObsoleteAttribute ("Use the \u0027AdAssetColumns\u0027 type. This type will be removed in a future release.", true)]
		public abstract partial class AdAssetColumnsConsts : global::Com.Zenteza.Warren.Model.AdAssetDBAdapter.AdAssetColumns {

			/// <summary>
			/// The Obsolete attribute is set to error, so any reference to this alias stops the
			/// build. The private constructor keeps it from being derived from.
			/// </summary>
			private AdAssetColumnsConsts ()
			{
			}
		}

		/// <summary>
		/// Besides the _id row key, item_id must be unique, and ad_identifier and local_path may
		/// not be null. The pair (local_path, ad_identifier) is also unique, so one ad cannot list
		/// the same local path twice, while two ads may share one. SHORT matches no SQLite type
		/// keyword, so those columns get NUMERIC affinity. IF NOT EXISTS leaves an existing table
		/// untouched, even one with an older layout.
		/// </summary>
		[global::Android.Runtime.Register ("CREATE_ASSET_TABLE_QUERY")]
		public const string CreateAssetTableQuery = (string) "CREATE TABLE IF NOT EXISTS adAsset ( _id INTEGER PRIMARY KEY AUTOINCREMENT, item_id TEXT UNIQUE, paren_id TEXT , ad_identifier TEXT NOT NULL, server_path TEXT, local_path TEXT NOT NULL, file_status SHORT, file_type SHORT, file_size INT, retry_count SHORT, retry_error SHORT, unique ( local_path, ad_identifier ));";
		static Delegate cb_tableName;
#pragma warning disable 0169
		static Delegate GetTableNameHandler ()
		{
			if (cb_tableName == null)
				cb_tableName = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TableName); // DEBUG IGNORE
			return cb_tableName;
		}

		/// <summary>
		/// Runs when Java calls tableName on the peer. It finds the managed wrapper without taking
		/// over the borrowed reference, calls the virtual TableName and hands Java a new string.
		/// </summary>
		static IntPtr n_TableName (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.Model.AdAssetDBAdapter __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Model.AdAssetDBAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer); // DEBUG IGNORE
			return JNIEnv.NewString (__this.TableName ());
		}
#pragma warning restore 0169

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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

		protected AdAssetDBAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/model/AdAssetDBAdapter", typeof (AdAssetDBAdapter));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AdAssetDBAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so a second one is not
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass get its own Java peer class. SetHandle
				// takes ownership of the returned local reference, and FinishCreateInstance then
				// runs the Java no-argument constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle,  JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("tableName", "()Ljava/lang/String;", "GetTableNameHandler")]
		public virtual unsafe string TableName ()
		{
			const string __id = "tableName.()Ljava/lang/String;";

			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
