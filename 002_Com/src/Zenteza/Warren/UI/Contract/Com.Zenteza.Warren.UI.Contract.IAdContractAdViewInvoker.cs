/*
 * Wraps a Java object that implements AdContract$AdView so managed code can call it through
 * IAdContractAdView, and also supplies static entry points that let Java call managed
 * implementations of the same interface. Managed calls go through the instance: the constructor
 * checks the handle and stores a global reference to the object's class, each member looks up its
 * Java method ID once against that class, caches it in a per-instance field, and then calls
 * through JNIEnv. Calls from Java arrive through the static n_ methods, which find the managed
 * peer for the incoming handle and forward to it; each of them is reached through a delegate that
 * its Get...Handler method creates once and caches in a static field. The class reference lives
 * until Dispose, so no member should be called after disposal.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.UI.Contract {
	/// <summary>
	/// The Java type name uses $ for the nested AdView interface, and DoNotGenerateAcw set to true
	/// means no Java wrapper class is produced for this managed type.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/zenteza/warren/ui/contract/AdContract$AdView", DoNotGenerateAcw=true)]
	internal class IAdContractAdViewInvoker : global::Java.Lang.Object, global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView {
		/// <summary>
		/// Shared by all instances; holds the JNI type data for the declared interface, as distinct
		/// from the concrete class of any one wrapped object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/ui/contract/AdContract$AdView", typeof (IAdContractAdViewInvoker));

		/// <summary>
		/// Class handle of the AdView interface itself, used by Validate for the instance check;
		/// method lookups use the per-instance class_ref instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Returns the concrete runtime class of the wrapped object, not the interface class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's own class, set in the constructor and released
		/// in Dispose; every GetMethodID call below resolves against it, so a zero value after
		/// Dispose makes further calls invalid.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed wrapper for a Java handle, with transfer saying whether the caller's
		/// reference is taken over or left alone.
		/// </summary>
		public static new global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle whose object does not implement AdView
		/// throws InvalidCastException and never becomes a wrapper; the message names the actual
		/// Java class found.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.ui.contract.AdContract.AdView"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The check and the reset to zero make a second Dispose skip the delete instead of
			// freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// The class reference is released before the base dispose, while this wrapper can
			// still clean up its own state.
			base.Dispose (disposing);
		}

		/// <summary>
		/// The handle passes through Validate first, and only then is the class of the wrapped
		/// object read.
		/// </summary>
		public IAdContractAdViewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives a local reference that is only valid during the current native
			// call.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			// Promoted to a global reference so method IDs can still be looked up later, after the
			// local frame ends.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is no longer needed once the global one exists.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static delegate cache shared by every instance; null until the handler is first
		/// requested.
		/// </summary>
		static Delegate cb_hasWebView;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on the first request and returns the same instance from then on;
		/// JNINativeWrapper.CreateDelegate wraps n_HasWebView so Java can call it as a native
		/// method.
		/// </summary>
		static Delegate GetHasWebViewHandler ()
		{
			if (cb_hasWebView == null)
				cb_hasWebView = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasWebView);
			return cb_hasWebView;
		}

		/// <summary>
		/// Java calls this with its own reference to the object; DoNotTransfer leaves that
		/// reference owned by the caller while the managed peer is looked up and its property read.
		/// </summary>
		static bool n_HasWebView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasWebView;
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero means the method ID has not been looked up yet for this instance.
		/// </summary>
		IntPtr id_hasWebView;
		public unsafe bool HasWebView {
			get {
				if (id_hasWebView == IntPtr.Zero)
					id_hasWebView = JNIEnv.GetMethodID (class_ref, "hasWebView", "()Z");
				return JNIEnv.CallBooleanMethod (((global::Java.Lang.Object) this).Handle, id_hasWebView);
			}
		}

		static Delegate cb_getWebsiteUrl;
#pragma warning disable 0169
		static Delegate GetGetWebsiteUrlHandler ()
		{
			if (cb_getWebsiteUrl == null)
				cb_getWebsiteUrl = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetWebsiteUrl);
			return cb_getWebsiteUrl;
		}

		static IntPtr n_GetWebsiteUrl (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A new Java string is built from the managed value and handed back to the Java caller
			// as the return value.
			return JNIEnv.NewString (__this.WebsiteUrl);
		}
#pragma warning restore 0169

		IntPtr id_getWebsiteUrl;
		public unsafe string WebsiteUrl {
			get {
				if (id_getWebsiteUrl == IntPtr.Zero)
					id_getWebsiteUrl = JNIEnv.GetMethodID (class_ref, "getWebsiteUrl", "()Ljava/lang/String;");
				// The object returned by CallObjectMethod is a local reference; TransferLocalRef
				// lets GetString read it into a managed string and then release it.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (((global::Java.Lang.Object) this).Handle, id_getWebsiteUrl), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_close;
#pragma warning disable 0169
		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Close);
			return cb_close;
		}

		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards a Java close call to the managed implementation with no arguments to
			// convert.
			__this.Close ();
		}
#pragma warning restore 0169

		IntPtr id_close;
		public unsafe void Close ()
		{
			if (id_close == IntPtr.Zero)
				id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_close);
		}

		static Delegate cb_destroyAdView_J;
#pragma warning disable 0169
		static Delegate GetDestroyAdView_JHandler ()
		{
			if (cb_destroyAdView_J == null)
				cb_destroyAdView_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_V) n_DestroyAdView_J);
			return cb_destroyAdView_J;
		}

		/// <summary>
		/// The Java long arrives as a C# long, since JNI type J is 64-bit on both sides.
		/// </summary>
		static void n_DestroyAdView_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DestroyAdView (p0);
		}
#pragma warning restore 0169

		IntPtr id_destroyAdView_J;
		public unsafe void DestroyAdView (long p0)
		{
			if (id_destroyAdView_J == IntPtr.Zero)
				id_destroyAdView_J = JNIEnv.GetMethodID (class_ref, "destroyAdView", "(J)V");
			// One JValue slot per Java parameter, allocated on the stack and valid only for the
			// duration of this call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_destroyAdView_J, __args);
		}

		static Delegate cb_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_;
#pragma warning disable 0169
		static Delegate GetOpen_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_Handler ()
		{
			if (cb_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ == null)
				cb_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_);
			return cb_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_;
		}

		static void n_Open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both arguments are read with DoNotTransfer because the Java caller still owns the
			// references it passed in.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The callback arrives as a Java object and is wrapped as ILeftApplicationCallback
			// before being forwarded.
			global::Com.Zenteza.Warren.Utility.ActivityManager.ILeftApplicationCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Utility.ActivityManager.ILeftApplicationCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Open (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_;
		public unsafe void Open (string p0, global::Com.Zenteza.Warren.Utility.ActivityManager.ILeftApplicationCallback p1)
		{
			if (id_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ == IntPtr.Zero)
				id_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ = JNIEnv.GetMethodID (class_ref, "open", "(Ljava/lang/String;Lcom/zenteza/warren/utility/ActivityManager$LeftApplicationCallback;)V");
			// NewString creates a local reference that must be deleted once the call is done.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			// A null callback is passed as a zero handle; otherwise the callback's existing handle
			// is used directly, so no new reference is created for it and nothing extra needs
			// freeing.
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			try {
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_, __args);
			} finally {
				// Freed only after CallVoidMethod returns, and also when the call throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_pauseWeb;
#pragma warning disable 0169
		static Delegate GetPauseWebHandler ()
		{
			if (cb_pauseWeb == null)
				cb_pauseWeb = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_PauseWeb);
			return cb_pauseWeb;
		}

		static void n_PauseWeb (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Each of these parameterless entry points only locates the managed peer and forwards
			// the call.
			__this.PauseWeb ();
		}
#pragma warning restore 0169

		IntPtr id_pauseWeb;
		public unsafe void PauseWeb ()
		{
			if (id_pauseWeb == IntPtr.Zero)
				id_pauseWeb = JNIEnv.GetMethodID (class_ref, "pauseWeb", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_pauseWeb);
		}

		static Delegate cb_refreshDialogIfVisible;
#pragma warning disable 0169
		static Delegate GetRefreshDialogIfVisibleHandler ()
		{
			if (cb_refreshDialogIfVisible == null)
				cb_refreshDialogIfVisible = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_RefreshDialogIfVisible);
			return cb_refreshDialogIfVisible;
		}

		static void n_RefreshDialogIfVisible (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same forwarding pattern as PauseWeb: no arguments are converted and nothing is
			// returned to Java.
			__this.RefreshDialogIfVisible ();
		}
#pragma warning restore 0169

		IntPtr id_refreshDialogIfVisible;
		public unsafe void RefreshDialogIfVisible ()
		{
			if (id_refreshDialogIfVisible == IntPtr.Zero)
				id_refreshDialogIfVisible = JNIEnv.GetMethodID (class_ref, "refreshDialogIfVisible", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_refreshDialogIfVisible);
		}

		static Delegate cb_removeWebView;
#pragma warning disable 0169
		static Delegate GetRemoveWebViewHandler ()
		{
			if (cb_removeWebView == null)
				cb_removeWebView = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_RemoveWebView);
			return cb_removeWebView;
		}

		static void n_RemoveWebView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RemoveWebView ();
		}
#pragma warning restore 0169

		IntPtr id_removeWebView;
		public unsafe void RemoveWebView ()
		{
			if (id_removeWebView == IntPtr.Zero)
				id_removeWebView = JNIEnv.GetMethodID (class_ref, "removeWebView", "()V");
			// Calls removeWebView on the wrapped Java object through the cached method ID.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_removeWebView);
		}

		static Delegate cb_resumeWeb;
#pragma warning disable 0169
		static Delegate GetResumeWebHandler ()
		{
			if (cb_resumeWeb == null)
				cb_resumeWeb = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ResumeWeb);
			return cb_resumeWeb;
		}

		static void n_ResumeWeb (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResumeWeb ();
		}
#pragma warning restore 0169

		IntPtr id_resumeWeb;
		public unsafe void ResumeWeb ()
		{
			if (id_resumeWeb == IntPtr.Zero)
				id_resumeWeb = JNIEnv.GetMethodID (class_ref, "resumeWeb", "()V");
			// Calls resumeWeb on the wrapped Java object through the cached method ID.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_resumeWeb);
		}

		static Delegate cb_setImmersiveMode;
#pragma warning disable 0169
		static Delegate GetSetImmersiveModeHandler ()
		{
			if (cb_setImmersiveMode == null)
				cb_setImmersiveMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_SetImmersiveMode);
			return cb_setImmersiveMode;
		}

		static void n_SetImmersiveMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetImmersiveMode ();
		}
#pragma warning restore 0169

		IntPtr id_setImmersiveMode;
		public unsafe void SetImmersiveMode ()
		{
			if (id_setImmersiveMode == IntPtr.Zero)
				id_setImmersiveMode = JNIEnv.GetMethodID (class_ref, "setImmersiveMode", "()V");
			// Calls setImmersiveMode on the wrapped Java object through the cached method ID.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setImmersiveMode);
		}

		static Delegate cb_setOrientation_I;
#pragma warning disable 0169
		static Delegate GetSetOrientation_IHandler ()
		{
			if (cb_setOrientation_I == null)
				cb_setOrientation_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetOrientation_I);
			return cb_setOrientation_I;
		}

		static void n_SetOrientation_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java int arrives as a C# int and is passed on unchanged.
			__this.SetOrientation (p0);
		}
#pragma warning restore 0169

		IntPtr id_setOrientation_I;
		public unsafe void SetOrientation (int p0)
		{
			if (id_setOrientation_I == IntPtr.Zero)
				id_setOrientation_I = JNIEnv.GetMethodID (class_ref, "setOrientation", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setOrientation_I, __args);
		}

		static Delegate cb_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_;
#pragma warning disable 0169
		static Delegate GetSetPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_Handler ()
		{
			if (cb_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_ == null)
				cb_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_);
			return cb_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_;
		}

		static void n_SetPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The presenter is wrapped as a plain Java.Lang.Object, even though the Java signature
			// names AdContract$AdvertisementPresenter, so the managed SetPresenter receives an
			// untyped object.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetPresenter (p0);
		}
#pragma warning restore 0169

		IntPtr id_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_;
		public unsafe void SetPresenter (global::Java.Lang.Object p0)
		{
			if (id_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_ == IntPtr.Zero)
				id_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_ = JNIEnv.GetMethodID (class_ref, "setPresenter", "(Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter;)V");
			// Unlike the callback handles passed in Open and ShowDialog, the presenter is turned
			// into a fresh local reference, which the finally block deletes whether or not the
			// call throws.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			try {
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_showCloseButton;
#pragma warning disable 0169
		static Delegate GetShowCloseButtonHandler ()
		{
			if (cb_showCloseButton == null)
				cb_showCloseButton = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ShowCloseButton);
			return cb_showCloseButton;
		}

		static void n_ShowCloseButton (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowCloseButton ();
		}
#pragma warning restore 0169

		IntPtr id_showCloseButton;
		public unsafe void ShowCloseButton ()
		{
			if (id_showCloseButton == IntPtr.Zero)
				id_showCloseButton = JNIEnv.GetMethodID (class_ref, "showCloseButton", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_showCloseButton);
		}

		static Delegate cb_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_;
#pragma warning disable 0169
		static Delegate GetShowDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Handler ()
		{
			if (cb_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ == null)
				cb_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLL_V) n_ShowDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_);
			return cb_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_;
		}

		/// <summary>
		/// Four Java strings and a click listener arrive in order as p0 to p4.
		/// </summary>
		static void n_ShowDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			// The listener is wrapped as IDialogInterfaceOnClickListener without taking ownership
			// of the caller's reference.
			global::Android.Content.IDialogInterfaceOnClickListener p4 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_p4, JniHandleOwnership.DoNotTransfer);
			__this.ShowDialog (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		IntPtr id_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_;
		public unsafe void ShowDialog (string p0, string p1, string p2, string p3, global::Android.Content.IDialogInterfaceOnClickListener p4)
		{
			if (id_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ == IntPtr.Zero)
				id_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ = JNIEnv.GetMethodID (class_ref, "showDialog", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;)V");
			// Each of the four strings becomes its own local reference; all four are freed in the
			// finally block.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (native_p3);
			// The listener's existing handle, or zero for null, is passed as is, so it is not
			// among the references deleted afterwards.
			__args [4] = new JValue (p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
			try {
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_, __args);
			} finally {
				// Local references are released in the same order they were created, after the
				// Java call returns or throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		static Delegate cb_showWebsite_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetShowWebsite_Ljava_lang_String_Handler ()
		{
			if (cb_showWebsite_Ljava_lang_String_ == null)
				cb_showWebsite_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_ShowWebsite_Ljava_lang_String_);
			return cb_showWebsite_Ljava_lang_String_;
		}

		static void n_ShowWebsite_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The URL string is copied into managed memory before being forwarded, while the
			// caller still owns the Java reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ShowWebsite (p0);
		}
#pragma warning restore 0169

		IntPtr id_showWebsite_Ljava_lang_String_;
		public unsafe void ShowWebsite (string p0)
		{
			if (id_showWebsite_Ljava_lang_String_ == IntPtr.Zero)
				id_showWebsite_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "showWebsite", "(Ljava/lang/String;)V");
			// The managed URL becomes a local Java string that is freed in the finally block after
			// showWebsite returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			try {
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_showWebsite_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
	}
}
