/*
 * Lets .NET code drive a Java WebAdContract.WebAdView object, and lets Java calls reach a .NET
 * implementation of the same interface. Each Java method has two paths. An instance method looks
 * up and caches a JNI method ID on the object's runtime class, marshals the arguments and calls
 * into Java. A static n_ callback, reached through a delegate built on first request, finds the
 * managed peer of the Java receiver and forwards the call to it. Strings and references created
 * for one call are local references freed right after it; the class reference taken in the
 * constructor serves every method-ID lookup and is released in Dispose.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;
	
namespace Com.Zenteza.Warren.UI.Contract {
	[global::Android.Runtime.Register ("com/zenteza/warren/ui/contract/WebAdContract$WebAdView", DoNotGenerateAcw=true)]
	internal class IWebAdContractWebAdViewInvoker : global::Java.Lang.Object, global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView {
		/// <summary>
		/// Peer metadata keyed on the nested Java type name, where the $ separates the nested type
		/// from WebAdContract; Validate's instance check uses its class handle.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/ui/contract/WebAdContract$WebAdView", typeof (IWebAdContractWebAdViewInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the receiver's runtime class, set in the constructor; every
		/// GetMethodID call below resolves against it, so IDs come from the actual implementing
		/// class.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed peer for a Java handle, with ownership handled as transfer says; the
		/// new modifier hides the base GetObject so callers get the WebAdView interface type.
		/// </summary>
		public static new global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Throws InvalidCastException with the Java class name when the object does not
			// implement WebAdView; it runs inside the base-constructor call, so no wrapper is
			// built on failure.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.ui.contract.WebAdContract.WebAdView"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the class reference once and zeroes it so a repeated Dispose skips the
			// delete, then lets the base release the object handle.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IWebAdContractWebAdViewInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Promotes the local class reference to a global one so it stays valid across later
			// calls, then frees the local at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate for Java's setVisibility(boolean), built on first request and held in this
		/// static field, so every later request returns the same instance.
		/// </summary>
		static Delegate cb_setVisibility_Z;
#pragma warning disable 0169
		static Delegate GetSetVisibility_ZHandler ()
		{
			// CreateDelegate wraps n_SetVisibility_Z; the cast to _JniMarshal_PPZ_V matches its
			// shape: environment and receiver pointers, a boolean, and no result.
			if (cb_setVisibility_Z == null)
				cb_setVisibility_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetVisibility_Z);
			return cb_setVisibility_Z;
		}

		static void n_SetVisibility_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// Looks up the managed peer of the Java receiver without taking ownership of the
			// handle, then dispatches to its SetVisibility; every n_ callback below follows this
			// lookup pattern.
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetVisibility (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method-ID cache for this wrapper: zero means not yet looked up, so the first call
		/// resolves setVisibility with signature (Z)V and later calls reuse the ID.
		/// </summary>
		IntPtr id_setVisibility_Z;
		public unsafe void SetVisibility (bool p0)
		{
			if (id_setVisibility_Z == IntPtr.Zero)
				id_setVisibility_Z = JNIEnv.GetMethodID (class_ref, "setVisibility", "(Z)V");
			// The argument goes in a one-slot JValue array on the stack, which is why the method
			// is unsafe; the bool is stored as a JNI boolean.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setVisibility_Z, __args);
		}

		static Delegate cb_updateWindow;
#pragma warning disable 0169
		static Delegate GetUpdateWindowHandler ()
		{
			if (cb_updateWindow == null)
				cb_updateWindow = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_UpdateWindow);
			return cb_updateWindow;
		}

		static void n_UpdateWindow (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).UpdateWindow ();
		}
#pragma warning restore 0169

		IntPtr id_updateWindow;
		public void UpdateWindow ()
		{
			// updateWindow takes and returns nothing, so no argument array is built; the ID is
			// cached the same way as in SetVisibility.
			if (id_updateWindow == IntPtr.Zero)
				id_updateWindow = JNIEnv.GetMethodID (class_ref, "updateWindow", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_updateWindow);
		}

		static Delegate cb_hasWebView;
#pragma warning disable 0169
		static Delegate GetHasWebViewHandler ()
		{
			if (cb_hasWebView == null)
				cb_hasWebView = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HasWebView);
			return cb_hasWebView;
		}

		/// <summary>
		/// Hands the peer's HasWebView value straight back to Java as a JNI boolean.
		/// </summary>
		static bool n_HasWebView (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).HasWebView;
		}
#pragma warning restore 0169

		IntPtr id_hasWebView;
		public bool HasWebView {
			get {
				// Maps to Java's hasWebView()Z; each read makes a fresh JNI call, because only the
				// method ID is cached, not the result.
				if (id_hasWebView == IntPtr.Zero)
					id_hasWebView = JNIEnv.GetMethodID (class_ref, "hasWebView", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_hasWebView);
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
			// NewString turns the peer's WebsiteUrl into a new Java string handle, which is
			// returned to Java as the method's result.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).WebsiteUrl);
		}
#pragma warning restore 0169

		IntPtr id_getWebsiteUrl;
		public string WebsiteUrl {
			get {
				if (id_getWebsiteUrl == IntPtr.Zero)
					id_getWebsiteUrl = JNIEnv.GetMethodID (class_ref, "getWebsiteUrl", "()Ljava/lang/String;");
				// TransferLocalRef lets GetString take ownership of the local reference that
				// CallObjectMethod returned and free it after the text is copied into a .NET
				// string.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getWebsiteUrl), JniHandleOwnership.TransferLocalRef);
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
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Close ();
		}
#pragma warning restore 0169

		IntPtr id_close;
		public void Close ()
		{
			if (id_close == IntPtr.Zero)
				id_close = JNIEnv.GetMethodID (class_ref, "close", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_close);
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
		/// destroyAdView takes a Java long (J); the 64-bit .NET long maps onto it directly, with no
		/// conversion.
		/// </summary>
		static void n_DestroyAdView_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DestroyAdView (p0);
		}
#pragma warning restore 0169

		IntPtr id_destroyAdView_J;
		public unsafe void DestroyAdView (long p0)
		{
			if (id_destroyAdView_J == IntPtr.Zero)
				id_destroyAdView_J = JNIEnv.GetMethodID (class_ref, "destroyAdView", "(J)V");
			JValue* __args = stackalloc JValue [1];
			// The long is stored in a JValue as a Java long, matching the (J)V signature looked up
			// above.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_destroyAdView_J, __args);
		}

		static Delegate cb_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_;
#pragma warning disable 0169
		static Delegate GetOpen_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_Handler ()
		{
			if (cb_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ == null)
				cb_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_);
			return cb_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_;
		}

		/// <summary>
		/// Converts both Java arguments without taking ownership: the string is copied into a .NET
		/// string, and the callback object is mapped to its managed ILeftApplicationCallback peer.
		/// </summary>
		static void n_Open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Zenteza.Warren.Utility.ActivityManager.ILeftApplicationCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Utility.ActivityManager.ILeftApplicationCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Open (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_;
		public unsafe void Open (string p0, global::Com.Zenteza.Warren.Utility.ActivityManager.ILeftApplicationCallback p1)
		{
			if (id_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ == IntPtr.Zero)
				id_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_ = JNIEnv.GetMethodID (class_ref, "open", "(Ljava/lang/String;Lcom/zenteza/warren/utility/ActivityManager$LeftApplicationCallback;)V");
			// Creates a new local Java string for p0; the finally block deletes it whether or not
			// the Java call throws, so repeated calls leave no local references behind.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			// A null callback reaches Java as a null reference; otherwise the wrapper's existing
			// handle is passed, and because no new reference is made, nothing is freed for it
			// afterwards.
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			try {
				JNIEnv.CallVoidMethod  (Handle, id_open_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_, __args);
			} finally {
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
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).PauseWeb ();
		}
#pragma warning restore 0169

		IntPtr id_pauseWeb;
		/// <summary>
		/// pauseWeb and resumeWeb are separate no-argument calls; this wrapper keeps no record of
		/// which ran last, so their order is up to the caller.
		/// </summary>
		public void PauseWeb ()
		{
			if (id_pauseWeb == IntPtr.Zero)
				id_pauseWeb = JNIEnv.GetMethodID (class_ref, "pauseWeb", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_pauseWeb);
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
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RefreshDialogIfVisible ();
		}
#pragma warning restore 0169

		IntPtr id_refreshDialogIfVisible;
		public void RefreshDialogIfVisible ()
		{
			if (id_refreshDialogIfVisible == IntPtr.Zero)
				id_refreshDialogIfVisible = JNIEnv.GetMethodID (class_ref, "refreshDialogIfVisible", "()V");
			// refreshDialogIfVisible is passed through with no arguments; any check on whether a
			// dialog is showing happens on the Java side.
			JNIEnv.CallVoidMethod  (Handle, id_refreshDialogIfVisible);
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
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).RemoveWebView ();
		}
#pragma warning restore 0169

		IntPtr id_removeWebView;
		public void RemoveWebView ()
		{
			if (id_removeWebView == IntPtr.Zero)
				id_removeWebView = JNIEnv.GetMethodID (class_ref, "removeWebView", "()V");
			// removeWebView is a plain no-argument call; whether HasWebView reports false
			// afterwards depends on the Java implementation.
			JNIEnv.CallVoidMethod  (Handle, id_removeWebView);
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
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ResumeWeb ();
		}
#pragma warning restore 0169

		IntPtr id_resumeWeb;
		public void ResumeWeb ()
		{
			if (id_resumeWeb == IntPtr.Zero)
				id_resumeWeb = JNIEnv.GetMethodID (class_ref, "resumeWeb", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_resumeWeb);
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
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetImmersiveMode ();
		}
#pragma warning restore 0169

		IntPtr id_setImmersiveMode;
		public void SetImmersiveMode ()
		{
			if (id_setImmersiveMode == IntPtr.Zero)
				id_setImmersiveMode = JNIEnv.GetMethodID (class_ref, "setImmersiveMode", "()V");
			// setImmersiveMode takes no arguments, so it uses the same ID-cached, no-array call as
			// UpdateWindow.
			JNIEnv.CallVoidMethod  (Handle, id_setImmersiveMode);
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
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetOrientation (p0);
		}
#pragma warning restore 0169

		IntPtr id_setOrientation_I;
		/// <summary>
		/// The int goes to Java unchanged in a one-slot JValue array; no range check is made on the
		/// .NET side, so Java receives whatever value the caller gives.
		/// </summary>
		public unsafe void SetOrientation (int p0)
		{
			if (id_setOrientation_I == IntPtr.Zero)
				id_setOrientation_I = JNIEnv.GetMethodID (class_ref, "setOrientation", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setOrientation_I, __args);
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
			global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The presenter arrives typed only as Java.Lang.Object, although the Java signature
			// names AdContract$AdvertisementPresenter, so the peer sees a general object.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetPresenter (p0);
		}
#pragma warning restore 0169

		IntPtr id_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_;
		/// <summary>
		/// Accepts any Java.Lang.Object and passes it as the AdvertisementPresenter parameter of
		/// setPresenter.
		/// </summary>
		public unsafe void SetPresenter (global::Java.Lang.Object p0)
		{
			if (id_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_ == IntPtr.Zero)
				id_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_ = JNIEnv.GetMethodID (class_ref, "setPresenter", "(Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter;)V");
			// ToLocalJniHandle makes a new local reference for p0, which the finally block
			// releases. Open and ShowDialog differ: they pass their object argument's existing
			// handle and free nothing for it.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			try {
				JNIEnv.CallVoidMethod  (Handle, id_setPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_, __args);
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
			global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShowCloseButton ();
		}
#pragma warning restore 0169

		IntPtr id_showCloseButton;
		public void ShowCloseButton ()
		{
			if (id_showCloseButton == IntPtr.Zero)
				id_showCloseButton = JNIEnv.GetMethodID (class_ref, "showCloseButton", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_showCloseButton);
		}

		static Delegate cb_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_;
#pragma warning disable 0169
		static Delegate GetShowDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Handler ()
		{
			if (cb_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ == null)
				cb_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLL_V) n_ShowDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_);
			return cb_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_;
		}

		static void n_ShowDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4)
		{
			global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// All four Java strings are copied into .NET strings before dispatch, and the listener
			// is mapped to its managed IDialogInterfaceOnClickListener peer without taking
			// ownership.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener p4 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_p4, JniHandleOwnership.DoNotTransfer);
			__this.ShowDialog (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		IntPtr id_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_;
		public unsafe void ShowDialog (string p0, string p1, string p2, string p3, global::Android.Content.IDialogInterfaceOnClickListener p4)
		{
			if (id_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ == IntPtr.Zero)
				id_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_ = JNIEnv.GetMethodID (class_ref, "showDialog", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;)V");
			// Each of the four strings gets its own local Java string, created in argument order;
			// the finally block frees all four after the call, even if it throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			JValue* __args = stackalloc JValue [5];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (native_p2);
			__args [3] = new JValue (native_p3);
			// The click listener is passed by its existing handle, or as null, and is not freed
			// here.
			__args [4] = new JValue (p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
			try {
				JNIEnv.CallVoidMethod  (Handle, id_showDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_, __args);
			} finally {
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
			global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The string is copied without taking ownership of native_p0, because the Java caller
			// still owns that reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ShowWebsite (p0);
		}
#pragma warning restore 0169

		IntPtr id_showWebsite_Ljava_lang_String_;
		public unsafe void ShowWebsite (string p0)
		{
			if (id_showWebsite_Ljava_lang_String_ == IntPtr.Zero)
				id_showWebsite_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "showWebsite", "(Ljava/lang/String;)V");
			// The string follows the same pattern as in Open: the local Java string lives only for
			// the duration of the call and is freed in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			try {
				JNIEnv.CallVoidMethod  (Handle, id_showWebsite_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
