/*
 * Lets managed code call a Java object that implements the web ad presenter interface, and lets
 * Java call into a managed implementation of it. Each interface method comes in three parts: a
 * static delegate cache with a lazy getter, a static trampoline that turns a JNI handle into the
 * managed object and forwards the call, and an instance method that looks up a JNI method ID and
 * invokes the Java method. The constructor checks the handle and stores a global reference to the
 * object's runtime class, and every outgoing call looks up its method ID on that class. Dispose
 * releases that reference, so no outgoing call may run after disposal.
 */
using System;
using Android.Runtime;
namespace Com.Zenteza.Warren.UI.Contract {
	/// <summary>
	/// DoNotGenerateAcw=true means no Java wrapper class is produced for this type, so it only
	/// binds to the named, already existing Java interface.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute("com/zenteza/warren/ui/contract/WebAdContract$WebAdPresenter", DoNotGenerateAcw=true)]
	internal class IWebAdContractWebAdPresenterInvoker : global::Java.Lang.Object, Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter, Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenter, JavascriptBridge.IMraidHandler
	{
		/// <summary>
		/// Global reference to the runtime class of the wrapped Java object, taken in the
		/// constructor and freed in Dispose, so it is valid only between those two points.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// Shared by all instances: the delegate is built on first request and then reused for
		/// every later call.
		/// </summary>
		static Delegate cb_setAdVisibility_Z;
#pragma warning disable 0169
		static Delegate GetSetAdVisibility_ZHandler ()
		{
			if (cb_setAdVisibility_Z == null)
				cb_setAdVisibility_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_SetAdVisibility_Z);
			return cb_setAdVisibility_Z;
		}

		/// <summary>
		/// Entry point for a call arriving from Java: it finds or creates the managed peer for
		/// native__this and forwards the boolean unchanged.
		/// </summary>
		static void n_SetAdVisibility_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			// DoNotTransfer leaves ownership of the incoming handle with the caller, so the
			// trampoline never frees it.
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAdVisibility (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The method ID is cached per instance, not statically, because it is looked up on this
		/// instance's own runtime class.
		/// </summary>
		IntPtr id_setAdVisibility_Z;
		public unsafe void SetAdVisibility (bool p0)
		{
			// The lookup runs only on the first call; "(Z)V" means one boolean argument and a void
			// return.
			if (id_setAdVisibility_Z == IntPtr.Zero)
				id_setAdVisibility_Z = JNIEnv.GetMethodID (class_ref, "setAdVisibility", "(Z)V");
			// Arguments go in a stack buffer, one JValue per Java parameter, so nothing needs
			// freeing after the call.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setAdVisibility_Z, __args);
		}

		static Delegate cb_attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_;
#pragma warning disable 0169
		static Delegate GetAttach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_Handler ()
		{
			if (cb_attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_ == null)
				cb_attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_Attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_);
			return cb_attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_;
		}

		/// <summary>
		/// Both incoming object handles are wrapped without taking ownership; a zero handle comes
		/// through as a Java null.
		/// </summary>
		static void n_Attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java signature expects an AdView, but the argument is received as a plain Java
			// object with no cast check.
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			Com.Zenteza.Warren.UI.State.IOptionsState p1 = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.State.IOptionsState> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.Attach (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_;
		/// <summary>
		/// Unlike the other object parameters, p0 goes through a new local reference, which must be
		/// freed after the call.
		/// </summary>
		public unsafe void Attach (global::Java.Lang.Object p0, Com.Zenteza.Warren.UI.State.IOptionsState p1)
		{
			if (id_attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_ == IntPtr.Zero)
				id_attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_ = JNIEnv.GetMethodID (class_ref, "attach", "(Lcom/zenteza/warren/ui/contract/AdContract$AdView;Lcom/zenteza/warren/ui/state/OptionsState;)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			// An interface argument is passed by its existing handle with no new reference, and
			// null becomes a zero handle, which Java sees as null.
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// The finally block frees the local reference even when the Java call throws, so a
			// failing call cannot leak it.
			try {
				JNIEnv.CallVoidMethod (Handle, id_attach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_detach_I;
#pragma warning disable 0169
		static Delegate GetDetach_IHandler ()
		{
			if (cb_detach_I == null)
				cb_detach_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Detach_I);
			return cb_detach_I;
		}

		static void n_Detach_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Detach (p0);
		}
#pragma warning restore 0169

		IntPtr id_detach_I;
		/// <summary>
		/// The int is passed to Java unchanged; this class gives it no range or meaning.
		/// </summary>
		public unsafe void Detach (int p0)
		{
			if (id_detach_I == IntPtr.Zero)
				id_detach_I = JNIEnv.GetMethodID (class_ref, "detach", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_detach_I, __args);
		}

		static Delegate cb_generateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_;
#pragma warning disable 0169
		static Delegate GetGenerateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_Handler ()
		{
			if (cb_generateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_ == null)
				cb_generateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GenerateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_);
			return cb_generateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_;
		}

		static void n_GenerateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Zenteza.Warren.UI.State.IOptionsState p0 = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.State.IOptionsState> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.GenerateSaveState (p0);
		}
#pragma warning restore 0169

		IntPtr id_generateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_;
		/// <summary>
		/// A null state reaches Java as null; the Java side decides how to handle it.
		/// </summary>
		public unsafe void GenerateSaveState (Com.Zenteza.Warren.UI.State.IOptionsState p0)
		{
			if (id_generateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_ == IntPtr.Zero)
				id_generateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_ = JNIEnv.GetMethodID (class_ref, "generateSaveState", "(Lcom/zenteza/warren/ui/state/OptionsState;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_generateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_, __args);
		}

		static Delegate cb_handleExit;
#pragma warning disable 0169
		static Delegate GetHandleExitHandler ()
		{
			if (cb_handleExit == null)
				cb_handleExit = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_HandleExit);
			return cb_handleExit;
		}

		/// <summary>
		/// The only trampoline that returns a value: the managed bool goes back to the Java caller
		/// as its result.
		/// </summary>
		static bool n_HandleExit (IntPtr jnienv, IntPtr native__this)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HandleExit ();
		}
#pragma warning restore 0169

		IntPtr id_handleExit;
		public unsafe bool HandleExit ()
		{
			if (id_handleExit == IntPtr.Zero)
				id_handleExit = JNIEnv.GetMethodID (class_ref, "handleExit", "()Z");
			// "()Z" means no arguments and a boolean return, which CallBooleanMethod passes back
			// to the caller.
			return JNIEnv.CallBooleanMethod (Handle, id_handleExit);
		}

		static Delegate cb_onViewConfigurationChanged;
#pragma warning disable 0169
		static Delegate GetOnViewConfigurationChangedHandler ()
		{
			if (cb_onViewConfigurationChanged == null)
				cb_onViewConfigurationChanged = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnViewConfigurationChanged);
			return cb_onViewConfigurationChanged;
		}

		static void n_OnViewConfigurationChanged (IntPtr jnienv, IntPtr native__this)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnViewConfigurationChanged ();
		}
#pragma warning restore 0169

		IntPtr id_onViewConfigurationChanged;
		/// <summary>
		/// No arguments are passed, so the call needs no stack buffer.
		/// </summary>
		public unsafe void OnViewConfigurationChanged ()
		{
			if (id_onViewConfigurationChanged == IntPtr.Zero)
				id_onViewConfigurationChanged = JNIEnv.GetMethodID (class_ref, "onViewConfigurationChanged", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onViewConfigurationChanged);
		}

		static Delegate cb_restoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_;
#pragma warning disable 0169
		static Delegate GetRestoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_Handler ()
		{
			if (cb_restoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_ == null)
				cb_restoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_RestoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_);
			return cb_restoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_;
		}

		static void n_RestoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Zenteza.Warren.UI.State.IOptionsState p0 = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.State.IOptionsState> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RestoreFromSave (p0);
		}
#pragma warning restore 0169

		IntPtr id_restoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_;
		/// <summary>
		/// The descriptor has the same shape as the one in GenerateSaveState; both pass a single
		/// OptionsState handle.
		/// </summary>
		public unsafe void RestoreFromSave (Com.Zenteza.Warren.UI.State.IOptionsState p0)
		{
			if (id_restoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_ == IntPtr.Zero)
				id_restoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_ = JNIEnv.GetMethodID (class_ref, "restoreFromSave", "(Lcom/zenteza/warren/ui/state/OptionsState;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_restoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_, __args);
		}

		static Delegate cb_setEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_;
#pragma warning disable 0169
		static Delegate GetSetEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_Handler ()
		{
			if (cb_setEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_ == null)
				cb_setEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_);
			return cb_setEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_;
		}

		/// <summary>
		/// The incoming listener handle is wrapped as a managed listener without taking ownership;
		/// a zero handle gives null.
		/// </summary>
		static void n_SetEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener p0 = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetEventListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_setEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_;
		/// <summary>
		/// The listener is passed by its existing handle, so the Java side receives the same
		/// object, not a copy made for the call.
		/// </summary>
		public unsafe void SetEventListener (Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener p0)
		{
			if (id_setEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_ == IntPtr.Zero)
				id_setEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_ = JNIEnv.GetMethodID (class_ref, "setEventListener", "(Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter$EventListener;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_, __args);
		}

		static Delegate cb_start;
#pragma warning disable 0169
		static Delegate GetStartHandler ()
		{
			if (cb_start == null)
				cb_start = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Start);
			return cb_start;
		}

		static void n_Start (IntPtr jnienv, IntPtr native__this)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Start ();
		}
#pragma warning restore 0169

		IntPtr id_start;
		/// <summary>
		/// "()V" means no arguments and a void return.
		/// </summary>
		public unsafe void Start ()
		{
			if (id_start == IntPtr.Zero)
				id_start = JNIEnv.GetMethodID (class_ref, "start", "()V");
			JNIEnv.CallVoidMethod (Handle, id_start);
		}

		static Delegate cb_stop_I;
#pragma warning disable 0169
		static Delegate GetStop_IHandler ()
		{
			if (cb_stop_I == null)
				cb_stop_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_Stop_I);
			return cb_stop_I;
		}

		static void n_Stop_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Stop (p0);
		}
#pragma warning restore 0169

		IntPtr id_stop_I;
		/// <summary>
		/// Like Detach, this sends one int to Java and leaves its value unchecked here.
		/// </summary>
		public unsafe void Stop (int p0)
		{
			if (id_stop_I == IntPtr.Zero)
				id_stop_I = JNIEnv.GetMethodID (class_ref, "stop", "(I)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_stop_I, __args);
		}

		static Delegate cb_onMraidAction_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnMraidAction_Ljava_lang_String_Handler ()
		{
			if (cb_onMraidAction_Ljava_lang_String_ == null)
				cb_onMraidAction_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnMraidAction_Ljava_lang_String_);
			return cb_onMraidAction_Ljava_lang_String_;
		}

		static void n_OnMraidAction_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter __this = global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is turned into a managed string; the incoming handle stays owned by
			// the caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnMraidAction (p0);
		}
#pragma warning restore 0169

		IntPtr id_onMraidAction_Ljava_lang_String_;
		/// <summary>
		/// The managed string has to become a new Java string before the call, and that local
		/// reference is freed afterwards.
		/// </summary>
		public unsafe void OnMraidAction (string p0)
		{
			if (id_onMraidAction_Ljava_lang_String_ == IntPtr.Zero)
				id_onMraidAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onMraidAction", "(Ljava/lang/String;)V");
			// NewString makes a local reference whose lifetime this method owns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			// As in Attach, the finally block frees the string reference whether or not the Java
			// call throws.
			try {
				JNIEnv.CallVoidMethod (Handle, id_onMraidAction_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Gives the class reference for the Java interface itself, taken from the shared peer
		/// members; Validate checks handles against it.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Shares the one static _members object among all instances of this invoker.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the object's runtime class rather than the interface class, so base class
		/// lookups resolve against the concrete Java type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Finds or creates the managed peer for a handle; the transfer argument decides whether
		/// ownership of the handle passes to it.
		/// </summary>
		public static Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenter> (handle, transfer);
		}

		/// <summary>
		/// Called inside the constructor's base(...) argument, so the check runs before any base
		/// setup and a bad handle never becomes a peer.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// Any handle whose Java object does not implement the interface is rejected; the
			// exception names the object's actual Java class and the interface it was expected to
			// implement.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.ui.contract.WebAdContract.WebAdPresenter"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference before the base disposal runs, since the base does not know
		/// about class_ref.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check together with the reset below makes a second Dispose skip the delete
			// rather than free the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Ties the Java interface name to this invoker type; java_class_ref, JniPeerMembers and
		/// ThresholdType all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/ui/contract/WebAdContract$WebAdPresenter", typeof (IWebAdContractWebAdPresenterInvoker));

		/// <summary>
		/// Validate runs first and may throw, so a handle that fails the check never gets this far.
		/// </summary>
		public IWebAdContractWebAdPresenterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives the concrete class of the wrapped object, for example a Java
			// class implementing the interface, as a local reference.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// The class reference is promoted to a global one because method ID lookups use it
			// long after this constructor's JNI frame ends.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is freed at once, since the global reference now keeps the class
			// alive.
			JNIEnv.DeleteLocalRef (local_ref);
		}

	}
}
