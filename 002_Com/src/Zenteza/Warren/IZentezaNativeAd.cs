using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='ZentezaNativeAd']"
    [Register("com/zenteza/warren/ZentezaNativeAd", "", "Com.Zenteza.Warren.IZentezaNativeAdInvoker")]
    public interface IZentezaNativeAd : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='ZentezaNativeAd']/method[@name='finishDisplayingAd' and count(parameter)=0]"
        [Register("finishDisplayingAd", "()V", "GetFinishDisplayingAdHandler:Com.Zenteza.Warren.IZentezaNativeAdInvoker, Draronor.Advertising.Zenteza.Binding")]
        void FinishDisplayingAd();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='ZentezaNativeAd']/method[@name='renderNativeView' and count(parameter)=0]"
        [Register("renderNativeView", "()Landroid/view/View;", "GetRenderNativeViewHandler:Com.Zenteza.Warren.IZentezaNativeAdInvoker, Draronor.Advertising.Zenteza.Binding")]
        global::Android.Views.View RenderNativeView();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='ZentezaNativeAd']/method[@name='setAdVisibility' and count(parameter)=1 and parameter[1][@type='boolean']]"
        [Register("setAdVisibility", "(Z)V", "GetSetAdVisibility_ZHandler:Com.Zenteza.Warren.IZentezaNativeAdInvoker, Draronor.Advertising.Zenteza.Binding")]
        void SetAdVisibility(bool p0);
    }
}
