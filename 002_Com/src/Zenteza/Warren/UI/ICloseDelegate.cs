using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.UI
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.ui']/interface[@name='CloseDelegate']"
    [Register("com/zenteza/warren/ui/CloseDelegate", "", "Com.Zenteza.Warren.UI.ICloseDelegateInvoker")]
    public interface ICloseDelegate : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.ui']/interface[@name='CloseDelegate']/method[@name='close' and count(parameter)=0]"
        [Register("close", "()V", "GetCloseHandler:Com.Zenteza.Warren.UI.ICloseDelegateInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Close();
    }
}
