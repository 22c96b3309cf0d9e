using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']"
    [Register("com/zenteza/warren/PlayAdCallback", "", "Com.Zenteza.Warren.IPlayAdCallbackInvoker")]
    public interface IPlayAdCallback : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']/method[@name='onAdClick' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("onAdClick", "(Ljava/lang/String;)V", "GetOnAdClick_Ljava_lang_String_Handler:Com.Zenteza.Warren.IPlayAdCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnAdClick(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']/method[@name='onAdEnd' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("onAdEnd", "(Ljava/lang/String;)V", "GetOnAdEnd_Ljava_lang_String_Handler:Com.Zenteza.Warren.IPlayAdCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnAdEnd(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']/method[@name='onAdEnd' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean']]"
        [Register("onAdEnd", "(Ljava/lang/String;ZZ)V", "GetOnAdEnd_Ljava_lang_String_ZZHandler:Com.Zenteza.Warren.IPlayAdCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        [Obsolete("deprecated")]
        void OnAdEnd(string p0, bool p1, bool p2);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']/method[@name='onAdLeftApplication' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("onAdLeftApplication", "(Ljava/lang/String;)V", "GetOnAdLeftApplication_Ljava_lang_String_Handler:Com.Zenteza.Warren.IPlayAdCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnAdLeftApplication(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']/method[@name='onAdRewarded' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("onAdRewarded", "(Ljava/lang/String;)V", "GetOnAdRewarded_Ljava_lang_String_Handler:Com.Zenteza.Warren.IPlayAdCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnAdRewarded(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']/method[@name='onAdStart' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("onAdStart", "(Ljava/lang/String;)V", "GetOnAdStart_Ljava_lang_String_Handler:Com.Zenteza.Warren.IPlayAdCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnAdStart(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']/method[@name='onAdViewed' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("onAdViewed", "(Ljava/lang/String;)V", "GetOnAdViewed_Ljava_lang_String_Handler:Com.Zenteza.Warren.IPlayAdCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnAdViewed(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='PlayAdCallback']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.zenteza.warren.error.ZentezaException']]"
        [Register("onError", "(Ljava/lang/String;Lcom/zenteza/warren/error/ZentezaException;)V", "GetOnError_Ljava_lang_String_Lcom_zenteza_warren_error_ZentezaException_Handler:Com.Zenteza.Warren.IPlayAdCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnError(string p0, global::Com.Zenteza.Warren.Error.ZentezaException p1);
    }
}
