/*
 * Lets C# code read a size value from a Java object through a binding interface that has one
 * getter.
 */
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='SizeProvider']"
    [Register("com/zenteza/warren/SizeProvider", "", "Com.Zenteza.Warren.ISizeProviderInvoker")]
    public interface ISizeProvider : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='SizeProvider']/method[@name='getTargetSize' and count(parameter)=0]"
        long TargetSize {
            // Java getTargetSize returns J, a 64-bit Java long, which maps exactly onto C# long.
            // The binding turns this getter into the read-only TargetSize property.
            [Register("getTargetSize", "()J", "GetGetTargetSizeHandler:Com.Zenteza.Warren.ISizeProviderInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }
    }
}
