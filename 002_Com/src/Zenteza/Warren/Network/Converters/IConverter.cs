using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Network.Converters
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.network.converters']/interface[@name='Converter']"
    [Register("com/zenteza/warren/network/converters/Converter", "", "Com.Zenteza.Warren.Network.Converters.IConverterInvoker")]
    [global::Java.Interop.JavaTypeParameters(new string[] { "In", "Out" })]
    public interface IConverter : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.network.converters']/interface[@name='Converter']/method[@name='convert' and count(parameter)=1 and parameter[1][@type='In']]"
        [Register("convert", "(Ljava/lang/Object;)Ljava/lang/Object;", "GetConvert_Ljava_lang_Object_Handler:Com.Zenteza.Warren.Network.Converters.IConverterInvoker, Draronor.Advertising.Zenteza.Binding")]
        global::Java.Lang.Object Convert(global::Java.Lang.Object p0);
    }
}
