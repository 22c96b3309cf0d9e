/*
 * Exposes a Java cache class to C#: each virtual method and property forwards to the Java method
 * with the same JNI name and signature through the shared _members lookup, and each static n_
 * method lets Java call a managed override. The Register attributes tie each managed member to its
 * Java name, signature and handler factory, so the runtime can wire a managed subclass's overrides
 * when it needs them. Each handler factory builds its delegate once and keeps it in a static cb_
 * field. Object references cross the boundary as raw JNI handles, so outgoing calls keep their
 * managed arguments alive with GC.KeepAlive, and incoming callbacks wrap handles without taking
 * ownership of them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Com.Zenteza.Warren.Downloader;
using Org.Json;
using Android.Runtime;
using Com.Zenteza.Warren.Persistence;
using Java.IO;

namespace Com.Zenteza.Warren.Downloader
{
	/// <summary>
	/// The Register attribute binds this type to the Java class by its JNI name; DoNotGenerateAcw =
	/// true means no Java wrapper class is produced for this type itself, because the Java class it
	/// names already exists.
	/// </summary>
	[Android.Runtime.Register("com/zenteza/warren/downloader/CleverCache", DoNotGenerateAcw = true)]
	public class CleverCache : Java.Lang.Object, IDownloaderCache
	{
		/// <summary>
		/// Registered under the Java field name; as a C# const, its value is compiled into every
		/// caller, so it has to be kept equal to the Java value by hand.
		/// </summary>
		[Android.Runtime.Register("CACHE_TOUCH_JOURNAL")]
		public const string CacheTouchJournal = "cache_touch_timestamp";

		/// <summary>
		/// Mirrors the Java constant named in its Register attribute and, like the one above, is
		/// inlined wherever it is read.
		/// </summary>
		[Android.Runtime.Register("CC_DIR")]
		public const string CcDir = "clever_cache";

		/// <summary>
		/// Callback delegates, one per overridable member; each stays null until its Get...Handler
		/// factory first runs, and the same delegate is then reused.
		/// </summary>
		static Delegate cb_getAssetsDir;
		static Delegate cb_getMetaDir;
		static Delegate cb_clear;
		static Delegate cb_deleteAndRemove_Ljava_io_File_;
		static Delegate cb_deleteContents_Ljava_io_File_;
		static Delegate cb_getCacheUpdateTimestamp_Ljava_io_File_;
		static Delegate cb_getFile_Ljava_lang_String_;
		static Delegate cb_getMetaFile_Ljava_io_File_;
		static Delegate cb_init;
		static Delegate cb_onCacheHit_Ljava_io_File_J;
		static Delegate cb_purge;
		static Delegate cb_setCacheLastUpdateTimestamp_Ljava_io_File_J;
		static Delegate cb_startTracking_Ljava_io_File_;
		static Delegate cb_stopTracking_Ljava_io_File_;

		/// <summary>
		/// Resolves the Java class by JNI name and caches method IDs keyed by the "name.signature"
		/// strings in the __id constants; every call below goes through it, so a misspelled __id
		/// fails at run time, not at compile time.
		/// </summary>
		static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/zenteza/warren/downloader/CleverCache", typeof(CleverCache));

		/// <summary>
		/// Raw JNI handle of the Java class, for code in this assembly that needs the class
		/// reference itself.
		/// </summary>
		internal static IntPtr class_ref
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the same member cache, so its lookups resolve against
		/// this Java class.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Java.Interop.JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType are both read from _members, which keeps the Java class
		/// and the managed type they report paired.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; transfer decides whether the
		/// wrapper takes over the given JNI reference or leaves it with the caller.
		/// </summary>
		protected CleverCache(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the Java object from four arguments: the three objects travel as handles, with
		/// null sent as a Java null, and the long travels by value.
		/// </summary>
		[Android.Runtime.Register(".ctor", "(Lcom/zenteza/warren/persistence/CacheManager;Lcom/zenteza/warren/downloader/CachePolicy;Lcom/zenteza/warren/SizeProvider;J)V", "")]
		public unsafe CleverCache(CacheManager p0, ICachePolicy p1, ISizeProvider p2, long p3)
			: base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lcom/zenteza/warren/persistence/CacheManager;Lcom/zenteza/warren/downloader/CachePolicy;Lcom/zenteza/warren/SizeProvider;J)V";

			// A non-zero Handle means the Java side already created this object and is activating
			// its managed peer, so the constructor returns without creating a second Java
			// instance.
			if (Handle != IntPtr.Zero)
				return;

			try
			{
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[4];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// Interface arguments are cast to Java.Lang.Object to reach Handle; an
				// implementation that does not derive from Java.Lang.Object throws
				// InvalidCastException here, before any Java object exists.
				__args[1] = new Java.Interop.JniArgumentValue(p1 == null ? IntPtr.Zero : ((Java.Lang.Object)p1).Handle);
				__args[2] = new Java.Interop.JniArgumentValue(p2 == null ? IntPtr.Zero : ((Java.Lang.Object)p2).Handle);
				__args[3] = new Java.Interop.JniArgumentValue(p3);
				// GetType() is passed in, so for a managed subclass the Java object is made from
				// that subclass's own Java class rather than from this one.
				var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
				// The handle is attached before FinishCreateInstance, so for a subclass any
				// override the Java constructor calls already finds this managed instance;
				// TransferLocalRef lets the wrapper take over the returned local reference.
				SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(__id, this, __args);
			}
			finally
			{
				// Only raw handles went into __args, so these wrappers must stay alive until the
				// Java call has returned; the long needs no such guard.
				GC.KeepAlive(p0);
				GC.KeepAlive(p1);
				GC.KeepAlive(p2);
			}
		}

		/// <summary>
		/// Named in the Register attribute on AssetsDir; CreateDelegate wraps n_GetAssetsDir in the
		/// runtime's exception handling before the delegate is handed to Java.
		/// </summary>
		static Delegate GetGetAssetsDirHandler()
		{
			if (cb_getAssetsDir == null)
				cb_getAssetsDir = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetAssetsDir);
			return cb_getAssetsDir;
		}

		/// <summary>
		/// Java entry point: finds the managed object for the Java this without taking the caller's
		/// reference, reads the possibly overridden AssetsDir, and returns a new local reference
		/// that Java then owns.
		/// </summary>
		static IntPtr n_GetAssetsDir(IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.AssetsDir);
		}

		public virtual unsafe File AssetsDir
		{
			[Android.Runtime.Register("getAssetsDir", "()Ljava/io/File;", "GetGetAssetsDirHandler")]
			get
			{
				const string __id = "getAssetsDir.()Ljava/io/File;";
				// For an exact CleverCache the call is dispatched virtually; for a managed
				// subclass it goes non-virtually to this Java class, so a subclass getter that
				// reads base.AssetsDir does not loop back into its own override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
				// TransferLocalRef gives the returned local reference to the File wrapper; a Java
				// null comes back as null.
				return Java.Lang.Object.GetObject<File>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetMetaDirHandler()
		{
			if (cb_getMetaDir == null)
				cb_getMetaDir = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_GetMetaDir);
			return cb_getMetaDir;
		}

		static IntPtr n_GetMetaDir(IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.MetaDir);
		}

		/// <summary>
		/// Works like AssetsDir, but through getMetaDir and its own callback.
		/// </summary>
		public virtual unsafe File MetaDir
		{
			[Android.Runtime.Register("getMetaDir", "()Ljava/io/File;", "GetGetMetaDirHandler")]
			get
			{
				const string __id = "getMetaDir.()Ljava/io/File;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
				return Java.Lang.Object.GetObject<File>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetClearHandler()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_Clear);
			return cb_clear;
		}

		/// <summary>
		/// Void callbacks have nothing to convert back, so the handler only resolves the instance
		/// and calls the override.
		/// </summary>
		static void n_Clear(IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear();
		}

		[Android.Runtime.Register("clear", "()V", "GetClearHandler")]
		public virtual unsafe void Clear()
		{
			// With no arguments, null stands in for the argument array and there is nothing to
			// keep alive.
			const string __id = "clear.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
		}

		static Delegate GetDeleteAndRemove_Ljava_io_File_Handler()
		{
			if (cb_deleteAndRemove_Ljava_io_File_ == null)
				cb_deleteAndRemove_Ljava_io_File_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_Z)n_DeleteAndRemove_Ljava_io_File_);
			return cb_deleteAndRemove_Ljava_io_File_;
		}

		/// <summary>
		/// The instance and the file are both wrapped with DoNotTransfer because these references
		/// belong to the Java caller's frame, not to the wrappers.
		/// </summary>
		static bool n_DeleteAndRemove_Ljava_io_File_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var file = Java.Lang.Object.GetObject<File>(native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.DeleteAndRemove(file);
		}

		[Android.Runtime.Register("deleteAndRemove", "(Ljava/io/File;)Z", "GetDeleteAndRemove_Ljava_io_File_Handler")]
		public virtual unsafe bool DeleteAndRemove(File p0)
		{
			const string __id = "deleteAndRemove.(Ljava/io/File;)Z";
			try
			{
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				// The Java boolean comes back as a primitive, so there is no reference to release.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetDeleteContents_Ljava_io_File_Handler()
		{
			if (cb_deleteContents_Ljava_io_File_ == null)
				cb_deleteContents_Ljava_io_File_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_Z)n_DeleteContents_Ljava_io_File_);
			return cb_deleteContents_Ljava_io_File_;
		}

		static bool n_DeleteContents_Ljava_io_File_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var file = Java.Lang.Object.GetObject<File>(native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.DeleteContents(file);
		}

		[Android.Runtime.Register("deleteContents", "(Ljava/io/File;)Z", "GetDeleteContents_Ljava_io_File_Handler")]
		public virtual unsafe bool DeleteContents(File p0)
		{
			const string __id = "deleteContents.(Ljava/io/File;)Z";
			try
			{
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetGetCacheUpdateTimestamp_Ljava_io_File_Handler()
		{
			if (cb_getCacheUpdateTimestamp_Ljava_io_File_ == null)
				cb_getCacheUpdateTimestamp_Ljava_io_File_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_J)n_GetCacheUpdateTimestamp_Ljava_io_File_);
			return cb_getCacheUpdateTimestamp_Ljava_io_File_;
		}

		static long n_GetCacheUpdateTimestamp_Ljava_io_File_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var file = Java.Lang.Object.GetObject<File>(native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.GetCacheUpdateTimestamp(file);
		}

		[Android.Runtime.Register("getCacheUpdateTimestamp", "(Ljava/io/File;)J", "GetGetCacheUpdateTimestamp_Ljava_io_File_Handler")]
		public virtual unsafe long GetCacheUpdateTimestamp(File p0)
		{
			const string __id = "getCacheUpdateTimestamp.(Ljava/io/File;)J";
			try
			{
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				return _members.InstanceMethods.InvokeVirtualInt64Method(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetGetFile_Ljava_lang_String_Handler()
		{
			if (cb_getFile_Ljava_lang_String_ == null)
				cb_getFile_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_GetFile_Ljava_lang_String_);
			return cb_getFile_Ljava_lang_String_;
		}

		static IntPtr n_GetFile_Ljava_lang_String_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is read into a managed string without taking over the caller's
			// reference.
			var name = JNIEnv.GetString(native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.GetFile(name));
		}

		[Android.Runtime.Register("getFile", "(Ljava/lang/String;)Ljava/io/File;", "GetGetFile_Ljava_lang_String_Handler")]
		public virtual unsafe File GetFile(string p0)
		{
			const string __id = "getFile.(Ljava/lang/String;)Ljava/io/File;";
			// Unlike the File arguments elsewhere, this Java string is a local reference created
			// by this method, so it has to be released here instead of kept alive.
			IntPtr native_p0 = JNIEnv.NewString(p0);
			try
			{
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
				__args[0] = new Java.Interop.JniArgumentValue(native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
				return Java.Lang.Object.GetObject<File>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				// Runs even when the Java call throws, so the reference from NewString is released
				// on every path.
				JNIEnv.DeleteLocalRef(native_p0);
			}
		}

		static Delegate GetGetMetaFile_Ljava_io_File_Handler()
		{
			if (cb_getMetaFile_Ljava_io_File_ == null)
				cb_getMetaFile_Ljava_io_File_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_L)n_GetMetaFile_Ljava_io_File_);
			return cb_getMetaFile_Ljava_io_File_;
		}

		static IntPtr n_GetMetaFile_Ljava_io_File_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var file = Java.Lang.Object.GetObject<File>(native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(__this.GetMetaFile(file));
		}

		[Android.Runtime.Register("getMetaFile", "(Ljava/io/File;)Ljava/io/File;", "GetGetMetaFile_Ljava_io_File_Handler")]
		public virtual unsafe File GetMetaFile(File p0)
		{
			const string __id = "getMetaFile.(Ljava/io/File;)Ljava/io/File;";
			try
			{
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
				return Java.Lang.Object.GetObject<File>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetInitHandler()
		{
			if (cb_init == null)
				cb_init = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_V)n_Init);
			return cb_init;
		}

		static void n_Init(IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Lets a Java-side call of init reach a managed override of Init.
			__this.Init();
		}

		[Android.Runtime.Register("init", "()V", "GetInitHandler")]
		public virtual unsafe void Init()
		{
			const string __id = "init.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
		}

		static Delegate GetOnCacheHit_Ljava_io_File_JHandler()
		{
			if (cb_onCacheHit_Ljava_io_File_J == null)
				cb_onCacheHit_Ljava_io_File_J = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLJ_V)n_OnCacheHit_Ljava_io_File_J);
			return cb_onCacheHit_Ljava_io_File_J;
		}

		/// <summary>
		/// The long arrives as a primitive and is passed straight through; only the file handle
		/// needs wrapping.
		/// </summary>
		static void n_OnCacheHit_Ljava_io_File_J(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var file = Java.Lang.Object.GetObject<File>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCacheHit(file, p1);
		}

		[Android.Runtime.Register("onCacheHit", "(Ljava/io/File;J)V", "GetOnCacheHit_Ljava_io_File_JHandler")]
		public virtual unsafe void OnCacheHit(File p0, long p1)
		{
			const string __id = "onCacheHit.(Ljava/io/File;J)V";
			try
			{
				// Slot order must follow the (Ljava/io/File;J)V signature, file first and long
				// second; a mismatch is not caught at compile time.
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[2];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				__args[1] = new Java.Interop.JniArgumentValue(p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetPurgeHandler()
		{
			if (cb_purge == null)
				cb_purge = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_Purge);
			return cb_purge;
		}

		static IntPtr n_Purge(IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts whatever IList the override returns into a java.util.List local reference,
			// so Java receives a list it can use.
			return JavaList<File>.ToLocalJniHandle(__this.Purge());
		}

		[Android.Runtime.Register("purge", "()Ljava/util/List;", "GetPurgeHandler")]
		public virtual unsafe IList<File> Purge()
		{
			const string __id = "purge.()Ljava/util/List;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
			// Wraps the returned java.util.List as a JavaList<File> that owns the local reference;
			// a Java null comes back as null.
			return JavaList<File>.FromJniHandle(__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetSetCacheLastUpdateTimestamp_Ljava_io_File_JHandler()
		{
			if (cb_setCacheLastUpdateTimestamp_Ljava_io_File_J == null)
				cb_setCacheLastUpdateTimestamp_Ljava_io_File_J = JNINativeWrapper.CreateDelegate((_JniMarshal_PPLJ_V)n_SetCacheLastUpdateTimestamp_Ljava_io_File_J);
			return cb_setCacheLastUpdateTimestamp_Ljava_io_File_J;
		}

		static void n_SetCacheLastUpdateTimestamp_Ljava_io_File_J(IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var file = Java.Lang.Object.GetObject<File>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetCacheLastUpdateTimestamp(file, p1);
		}

		/// <summary>
		/// The __id must spell the Java name exactly, setCacheLastUpdateTimestamp, which is not the
		/// getter's name with set in place of get.
		/// </summary>
		[Android.Runtime.Register("setCacheLastUpdateTimestamp", "(Ljava/io/File;J)V", "GetSetCacheLastUpdateTimestamp_Ljava_io_File_JHandler")]
		public virtual unsafe void SetCacheLastUpdateTimestamp(File p0, long p1)
		{
			const string __id = "setCacheLastUpdateTimestamp.(Ljava/io/File;J)V";
			try
			{
				// File handle first and long second, in signature order; the long is not
				// converted.
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[2];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				__args[1] = new Java.Interop.JniArgumentValue(p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetStartTracking_Ljava_io_File_Handler()
		{
			if (cb_startTracking_Ljava_io_File_ == null)
				cb_startTracking_Ljava_io_File_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_StartTracking_Ljava_io_File_);
			return cb_startTracking_Ljava_io_File_;
		}

		static void n_StartTracking_Ljava_io_File_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var file = Java.Lang.Object.GetObject<File>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartTracking(file);
		}

		[Android.Runtime.Register("startTracking", "(Ljava/io/File;)V", "GetStartTracking_Ljava_io_File_Handler")]
		public virtual unsafe void StartTracking(File p0)
		{
			const string __id = "startTracking.(Ljava/io/File;)V";
			try
			{
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}

		static Delegate GetStopTracking_Ljava_io_File_Handler()
		{
			if (cb_stopTracking_Ljava_io_File_ == null)
				cb_stopTracking_Ljava_io_File_ = JNINativeWrapper.CreateDelegate((_JniMarshal_PPL_V)n_StopTracking_Ljava_io_File_);
			return cb_stopTracking_Ljava_io_File_;
		}

		static void n_StopTracking_Ljava_io_File_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<CleverCache>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var file = Java.Lang.Object.GetObject<File>(native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StopTracking(file);
		}

		[Android.Runtime.Register("stopTracking", "(Ljava/io/File;)V", "GetStopTracking_Ljava_io_File_Handler")]
		public virtual unsafe void StopTracking(File p0)
		{
			const string __id = "stopTracking.(Ljava/io/File;)V";
			try
			{
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue[1];
				__args[0] = new Java.Interop.JniArgumentValue(p0 == null ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
			}
			finally
			{
				GC.KeepAlive(p0);
			}
		}
	}
}
