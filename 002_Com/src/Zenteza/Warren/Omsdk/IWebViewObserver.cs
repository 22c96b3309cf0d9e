using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Omsdk
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.omsdk']/interface[@name='WebViewObserver']"
    [Register("com/zenteza/warren/omsdk/WebViewObserver", "", "Com.Zenteza.Warren.Omsdk.IWebViewObserverInvoker")]
    public interface IWebViewObserver : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.omsdk']/interface[@name='WebViewObserver']/method[@name='onPageFinished' and count(parameter)=1 and parameter[1][@type='android.webkit.WebView']]"
        [Register("onPageFinished", "(Landroid/webkit/WebView;)V", "GetOnPageFinished_Landroid_webkit_WebView_Handler:Com.Zenteza.Warren.Omsdk.IWebViewObserverInvoker, Draronor.Advertising.Zenteza.Binding")]
        void OnPageFinished(global::Android.Webkit.WebView p0);
    }
}
