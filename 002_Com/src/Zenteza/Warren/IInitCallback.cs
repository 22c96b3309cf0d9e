using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='InitCallback']"
    [Register("com/zenteza/warren/InitCallback", "", "Com.Zenteza.Warren.IInitCallbackInvoker")]
    public interface IInitCallback : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='InitCallback']/method[@name='onAutoCacheAdAvailable' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("onAutoCacheAdAvailable", "(Ljava/lang/String;)V", "GetOnAutoCacheAdAvailable_Ljava_lang_String_Handler:Com.Zenteza.Warren.IInitCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnAutoCacheAdAvailable(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='InitCallback']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='com.zenteza.warren.error.ZentezaException']]"
        [Register("onError", "(Lcom/zenteza/warren/error/ZentezaException;)V", "GetOnError_Lcom_zenteza_warren_error_ZentezaException_Handler:Com.Zenteza.Warren.IInitCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnError(global::Com.Zenteza.Warren.Error.ZentezaException p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='InitCallback']/method[@name='onSuccess' and count(parameter)=0]"
        [Register("onSuccess", "()V", "GetOnSuccessHandler:Com.Zenteza.Warren.IInitCallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnSuccess();
    }
}
