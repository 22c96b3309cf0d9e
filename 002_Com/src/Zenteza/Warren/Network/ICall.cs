using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Network
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.network']/interface[@name='Call']"
    [Register("com/zenteza/warren/network/Call", "", "Com.Zenteza.Warren.Network.ICallInvoker")]
    [global::Java.Interop.JavaTypeParameters(new string[] { "T" })]
    public interface ICall : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/interface[@name='Call']/method[@name='enqueue' and count(parameter)=1 and parameter[1][@type='com.zenteza.warren.network.Callback&lt;T&gt;']]"
        [Register("enqueue", "(Lcom/zenteza/warren/network/Callback;)V", "GetEnqueue_Lcom_zenteza_warren_network_Callback_Handler:Com.Zenteza.Warren.Network.ICallInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Enqueue(global::Com.Zenteza.Warren.Network.ICallback p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network']/interface[@name='Call']/method[@name='execute' and count(parameter)=0]"
        [Register("execute", "()Lcom/zenteza/warren/network/Response;", "GetExecuteHandler:Com.Zenteza.Warren.Network.ICallInvoker, Draronor.Advertising.Zenteza.Binding")]
        global::Com.Zenteza.Warren.Network.Response Execute();
    }
}
