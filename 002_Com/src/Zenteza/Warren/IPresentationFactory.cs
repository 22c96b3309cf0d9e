using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory']"
    [Register("com/zenteza/warren/PresentationFactory", "", "Com.Zenteza.Warren.IPresentationFactoryInvoker")]
    public interface IPresentationFactory : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory']/method[@name='destroy' and count(parameter)=0]"
        [Register("destroy", "()V", "GetDestroyHandler:Com.Zenteza.Warren.IPresentationFactoryInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Destroy();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory']/method[@name='getFullScreenPresentation' and count(parameter)=8 and parameter[1][@type='android.content.Context'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.zenteza.warren.ui.view.FullAdWidget'] and parameter[4][@type='com.zenteza.warren.ui.state.OptionsState'] and parameter[5][@type='com.zenteza.warren.ui.CloseDelegate'] and parameter[6][@type='com.zenteza.warren.ui.OrientationDelegate'] and parameter[7][@type='android.os.Bundle'] and parameter[8][@type='com.zenteza.warren.PresentationFactory.FullScreenCallback']]"
        [Register("getFullScreenPresentation", "(Landroid/content/Context;Ljava/lang/String;Lcom/zenteza/warren/ui/view/FullAdWidget;Lcom/zenteza/warren/ui/state/OptionsState;Lcom/zenteza/warren/ui/CloseDelegate;Lcom/zenteza/warren/ui/OrientationDelegate;Landroid/os/Bundle;Lcom/zenteza/warren/PresentationFactory$FullScreenCallback;)V", "GetGetFullScreenPresentation_Landroid_content_Context_Ljava_lang_String_Lcom_zenteza_warren_ui_view_FullAdWidget_Lcom_zenteza_warren_ui_state_OptionsState_Lcom_zenteza_warren_ui_CloseDelegate_Lcom_zenteza_warren_ui_OrientationDelegate_Landroid_os_Bundle_Lcom_zenteza_warren_PresentationFactory_FullScreenCallback_Handler:Com.Zenteza.Warren.IPresentationFactoryInvoker, Draronor.Advertising.Zenteza.Binding")]
        void GetFullScreenPresentation(global::Android.Content.Context p0, string p1, global::Com.Zenteza.Warren.UI.View.FullAdWidget p2, global::Com.Zenteza.Warren.UI.State.IOptionsState p3, global::Com.Zenteza.Warren.UI.ICloseDelegate p4, global::Com.Zenteza.Warren.UI.IOrientationDelegate p5, global::Android.OS.Bundle p6, IPresentationFactoryFullScreenCallback p7);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory']/method[@name='getNativeViewPresentation' and count(parameter)=4 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.zenteza.warren.AdConfig'] and parameter[3][@type='com.zenteza.warren.ui.CloseDelegate'] and parameter[4][@type='com.zenteza.warren.PresentationFactory.ViewCallback']]"
        [Register("getNativeViewPresentation", "(Ljava/lang/String;Lcom/zenteza/warren/AdConfig;Lcom/zenteza/warren/ui/CloseDelegate;Lcom/zenteza/warren/PresentationFactory$ViewCallback;)V", "GetGetNativeViewPresentation_Ljava_lang_String_Lcom_zenteza_warren_AdConfig_Lcom_zenteza_warren_ui_CloseDelegate_Lcom_zenteza_warren_PresentationFactory_ViewCallback_Handler:Com.Zenteza.Warren.IPresentationFactoryInvoker, Draronor.Advertising.Zenteza.Binding")]
        void GetNativeViewPresentation(string p0, global::Com.Zenteza.Warren.AdConfig p1, global::Com.Zenteza.Warren.UI.ICloseDelegate p2, IPresentationFactoryViewCallback p3);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory']/method[@name='saveState' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
        [Register("saveState", "(Landroid/os/Bundle;)V", "GetSaveState_Landroid_os_Bundle_Handler:Com.Zenteza.Warren.IPresentationFactoryInvoker, Draronor.Advertising.Zenteza.Binding")]
        void SaveState(global::Android.OS.Bundle p0);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory.FullScreenCallback']"
    [Register("com/zenteza/warren/PresentationFactory$FullScreenCallback", "", "Com.Zenteza.Warren.IPresentationFactoryFullScreenCallbackInvoker")]
    public interface IPresentationFactoryFullScreenCallback : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory.FullScreenCallback']/method[@name='onResult' and count(parameter)=2 and parameter[1][@type='android.util.Pair'] and parameter[2][@type='com.zenteza.warren.error.ZentezaException']]"
        [Register("onResult", "(Landroid/util/Pair;Lcom/zenteza/warren/error/ZentezaException;)V", "GetOnResult_Landroid_util_Pair_Lcom_zenteza_warren_error_ZentezaException_Handler:Com.Zenteza.Warren.IPresentationFactoryFullScreenCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnResult(global::Android.Util.Pair p0, global::Com.Zenteza.Warren.Error.ZentezaException p1);
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory.ViewCallback']"
    [Register("com/zenteza/warren/PresentationFactory$ViewCallback", "", "Com.Zenteza.Warren.IPresentationFactoryViewCallbackInvoker")]
    public interface IPresentationFactoryViewCallback : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PresentationFactory.ViewCallback']/method[@name='onResult' and count(parameter)=2 and parameter[1][@type='android.util.Pair'] and parameter[2][@type='com.zenteza.warren.error.ZentezaException']]"
        [Register("onResult", "(Landroid/util/Pair;Lcom/zenteza/warren/error/ZentezaException;)V", "GetOnResult_Landroid_util_Pair_Lcom_zenteza_warren_error_ZentezaException_Handler:Com.Zenteza.Warren.IPresentationFactoryViewCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnResult(global::Android.Util.Pair p0, global::Com.Zenteza.Warren.Error.ZentezaException p1);
    }
}
