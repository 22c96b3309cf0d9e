using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Network
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.network']/interface[@name='Callback']"
    [Register("com/zenteza/warren/network/Callback", "", "Com.Zenteza.Warren.Network.ICallbackInvoker")]
    [global::Java.Interop.JavaTypeParameters(new string[] { "T" })]
    public interface ICallback : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/interface[@name='Callback']/method[@name='onFailure' and count(parameter)=2 and parameter[1][@type='com.zenteza.warren.network.Call&lt;T&gt;'] and parameter[2][@type='java.lang.Throwable']]"
        [Register("onFailure", "(Lcom/zenteza/warren/network/Call;Ljava/lang/Throwable;)V", "GetOnFailure_Lcom_zenteza_warren_network_Call_Ljava_lang_Throwable_Handler:Com.Zenteza.Warren.Network.ICallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnFailure(global::Com.Zenteza.Warren.Network.ICall p0, global::Java.Lang.Throwable p1);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/interface[@name='Callback']/method[@name='onResponse' and count(parameter)=2 and parameter[1][@type='com.zenteza.warren.network.Call&lt;T&gt;'] and parameter[2][@type='com.zenteza.warren.network.Response&lt;T&gt;']]"
        [Register("onResponse", "(Lcom/zenteza/warren/network/Call;Lcom/zenteza/warren/network/Response;)V", "GetOnResponse_Lcom_zenteza_warren_network_Call_Lcom_zenteza_warren_network_Response_Handler:Com.Zenteza.Warren.Network.ICallbackInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnResponse(global::Com.Zenteza.Warren.Network.ICall p0, global::Com.Zenteza.Warren.Network.Response p1);
    }
}
