/*
 * Declares the managed bindings for the Java ad contract, in which a view and a presenter refer to
 * each other, with web-ad variants that add visibility and window calls. Java's generic bounds are
 * erased here: the view's SetPresenter and the presenter's Attach both take a plain
 * Java.Lang.Object, and the JavaTypeParameters attribute records which type each parameter is
 * bound to. The presenter saves and restores its state through the IOptionsState passed to Attach,
 * GenerateSaveState and RestoreFromSave. It reports errors and next steps to the listener given to
 * SetEventListener. Each Register attribute links a managed member to a Java method name and its
 * JNI signature. The third string names the handler on the matching Invoker type that routes calls
 * from Java into managed code.
 */
using System;
using Android.Content;
using Com.Zenteza.Warren.Utility;
using Android.Runtime;
using Com.Zenteza.Warren.UI.State;
using Com.Zenteza.Warren.Error;
using Java.Lang;

namespace Com.Zenteza.Warren.UI.Contract
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']"
	[global::Android.Runtime.Register ("com/zenteza/warren/ui/contract/AdContract$AdView", "", "Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.zenteza.warren.ui.contract.AdContract.AdvertisementPresenter"})]
	public interface IAdContractAdView : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		
		// The getter is bound to the Java method hasWebView with the signature ()Z, which takes no
		// arguments and returns a JNI boolean. It is shown as a read-only property, not a method,
		// so implementers supply only a get accessor. When Java code calls hasWebView on a managed
		// implementation, the runtime finds the managed getter through the GetHasWebViewHandler
		// connector named in the attribute.
		bool HasWebView {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='hasWebView' and count(parameter)=0]"
			[Register ("hasWebView", "()Z", "GetHasWebViewHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
			get;
		}

		// The Java getter getWebsiteUrl, with the signature ()Ljava/lang/String;, becomes a
		// property once its get prefix is dropped. The returned java.lang.String is marshaled to a
		// .NET string in both directions. No setter is declared, so the URL can only be read
		// through this contract. ShowWebsite and Open take a URL string directly as their own
		// argument rather than reading this property.
		string WebsiteUrl {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='getWebsiteUrl' and count(parameter)=0]"
			[Register ("getWebsiteUrl", "()Ljava/lang/String;", "GetGetWebsiteUrlHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='close' and count(parameter)=0]"
		[Register ("close", "()V", "GetCloseHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Close ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='destroyAdView' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("destroyAdView", "(J)V", "GetDestroyAdView_JHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void DestroyAdView (long p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='open' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.zenteza.warren.utility.ActivityManager.LeftApplicationCallback']]"
		[Register ("open", "(Ljava/lang/String;Lcom/zenteza/warren/utility/ActivityManager$LeftApplicationCallback;)V", "GetOpen_Ljava_lang_String_Lcom_zenteza_warren_utility_ActivityManager_LeftApplicationCallback_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Open (string p0, Com.Zenteza.Warren.Utility.ActivityManager.ILeftApplicationCallback p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='pauseWeb' and count(parameter)=0]"
		[Register ("pauseWeb", "()V", "GetPauseWebHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void PauseWeb ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='refreshDialogIfVisible' and count(parameter)=0]"
		[Register ("refreshDialogIfVisible", "()V", "GetRefreshDialogIfVisibleHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void RefreshDialogIfVisible ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='removeWebView' and count(parameter)=0]"
		[Register ("removeWebView", "()V", "GetRemoveWebViewHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void RemoveWebView ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='resumeWeb' and count(parameter)=0]"
		[Register ("resumeWeb", "()V", "GetResumeWebHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void ResumeWeb ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='setImmersiveMode' and count(parameter)=0]"
		[Register ("setImmersiveMode", "()V", "GetSetImmersiveModeHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void SetImmersiveMode ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='setOrientation' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setOrientation", "(I)V", "GetSetOrientation_IHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void SetOrientation (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='setPresenter' and count(parameter)=1 and parameter[1][@type='AdContract.AdvertisementPresenter']]"
		[Register ("setPresenter", "(Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter;)V", "GetSetPresenter_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void SetPresenter (Java.Lang.Object p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='showCloseButton' and count(parameter)=0]"
		[Register ("showCloseButton", "()V", "GetShowCloseButtonHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void ShowCloseButton ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='showDialog' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='android.content.DialogInterface.OnClickListener']]"
		[Register ("showDialog", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;)V", "GetShowDialog_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void ShowDialog (string p0, string p1, string p2, string p3, Android.Content.IDialogInterfaceOnClickListener p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdView']/method[@name='showWebsite' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("showWebsite", "(Ljava/lang/String;)V", "GetShowWebsite_Ljava_lang_String_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void ShowWebsite (string p0);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']"
	[global::Android.Runtime.Register ("com/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter", "", "Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T extends com.zenteza.warren.ui.contract.AdContract.AdView"})]
	public interface IAdContractAdvertisementPresenter : JavascriptBridge.IMraidHandler, global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='attach' and count(parameter)=2 and parameter[1][@type='AdContract.AdView'] and parameter[2][@type='com.zenteza.warren.ui.state.OptionsState']]"
		[Register ("attach", "(Lcom/zenteza/warren/ui/contract/AdContract$AdView;Lcom/zenteza/warren/ui/state/OptionsState;)V", "GetAttach_Lcom_zenteza_warren_ui_contract_AdContract_AdView_Lcom_zenteza_warren_ui_state_OptionsState_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Attach (Java.Lang.Object p0, Com.Zenteza.Warren.UI.State.IOptionsState p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='detach' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("detach", "(I)V", "GetDetach_IHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Detach (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='generateSaveState' and count(parameter)=1 and parameter[1][@type='com.zenteza.warren.ui.state.OptionsState']]"
		[Register ("generateSaveState", "(Lcom/zenteza/warren/ui/state/OptionsState;)V", "GetGenerateSaveState_Lcom_zenteza_warren_ui_state_OptionsState_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void GenerateSaveState (Com.Zenteza.Warren.UI.State.IOptionsState p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='handleExit' and count(parameter)=0]"
		[Register ("handleExit", "()Z", "GetHandleExitHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		bool HandleExit ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='onViewConfigurationChanged' and count(parameter)=0]"
		[Register ("onViewConfigurationChanged", "()V", "GetOnViewConfigurationChangedHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void OnViewConfigurationChanged ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='restoreFromSave' and count(parameter)=1 and parameter[1][@type='com.zenteza.warren.ui.state.OptionsState']]"
		[Register ("restoreFromSave", "(Lcom/zenteza/warren/ui/state/OptionsState;)V", "GetRestoreFromSave_Lcom_zenteza_warren_ui_state_OptionsState_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void RestoreFromSave (Com.Zenteza.Warren.UI.State.IOptionsState p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='setEventListener' and count(parameter)=1 and parameter[1][@type='AdContract.AdvertisementPresenter.EventListener']]"
		[Register ("setEventListener", "(Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter$EventListener;)V", "GetSetEventListener_Lcom_zenteza_warren_ui_contract_AdContract_AdvertisementPresenter_EventListener_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void SetEventListener (IAdContractAdvertisementPresenterEventListener p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='start' and count(parameter)=0]"
		[Register ("start", "()V", "GetStartHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Start ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter']/method[@name='stop' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("stop", "(I)V", "GetStop_IHandler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void Stop (int p0);

	}

	/// <summary>
	/// The Java nested type AdContract.AdvertisementPresenter.EventListener becomes a top-level C#
	/// interface, and the $ separators in the JNI name mark each level of nesting. Unlike the view
	/// and presenter, it declares no JavaTypeParameters, because the Java listener has no type
	/// parameter. A managed class that implements it must also inherit Java.Lang.Object so that it
	/// has a Java peer before it is passed to SetEventListener. OnError receives a ZentezaException
	/// and a string, and OnNext receives three strings.
	/// </summary>
	[global::Android.Runtime.Register ("com/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter$EventListener", "", "Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerInvoker")]
	public interface IAdContractAdvertisementPresenterEventListener : global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter.EventListener']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='com.zenteza.warren.error.ZentezaException'] and parameter[2][@type='java.lang.String']]"
		[Register ("onError", "(Lcom/zenteza/warren/error/ZentezaException;Ljava/lang/String;)V", "GetOnError_Lcom_zenteza_warren_error_ZentezaException_Ljava_lang_String_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerInvoker, Draronor.Advertising.Zenteza.Binding")]
		void OnError (Com.Zenteza.Warren.Error.ZentezaException p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='AdContract.AdvertisementPresenter.EventListener']/method[@name='onNext' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("onNext", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetOnNext_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler:Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerInvoker, Draronor.Advertising.Zenteza.Binding")]
		void OnNext (string p0, string p1, string p2);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='WebAdContract.WebAdPresenter']"
	[global::Android.Runtime.Register ("com/zenteza/warren/ui/contract/WebAdContract$WebAdPresenter", "", "Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenterInvoker")]
	public interface IWebAdContractWebAdPresenter : IAdContractAdvertisementPresenter, JavascriptBridge.IMraidHandler, global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='WebAdContract.WebAdPresenter']/method[@name='setAdVisibility' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setAdVisibility", "(Z)V", "GetSetAdVisibility_ZHandler:Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdPresenterInvoker, Draronor.Advertising.Zenteza.Binding")]
		void SetAdVisibility (bool p0);

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='WebAdContract.WebAdView']"
	[global::Android.Runtime.Register ("com/zenteza/warren/ui/contract/WebAdContract$WebAdView", "", "Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdViewInvoker")]
	public interface IWebAdContractWebAdView : IAdContractAdView, global::Android.Runtime.IJavaObject, IDisposable, global::Java.Interop.IJavaPeerable {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='WebAdContract.WebAdView']/method[@name='setVisibility' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setVisibility", "(Z)V", "GetSetVisibility_ZHandler:Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void SetVisibility (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui.contract']/interface[@name='WebAdContract.WebAdView']/method[@name='updateWindow' and count(parameter)=0]"
		[Register ("updateWindow", "()V", "GetUpdateWindowHandler:Com.Zenteza.Warren.UI.Contract.IWebAdContractWebAdViewInvoker, Draronor.Advertising.Zenteza.Binding")]
		void UpdateWindow ();

	}
}
