/*
 * Binds a Java interface for cache and asset storage on disk. Its methods take string arguments
 * and hand back directories as Java.IO.File wrappers rather than System.IO paths. Each member's
 * Register attribute ties it to its Java method name and JNI signature. The connector string names
 * a handler on IDesignerInvoker in the binding assembly, so a managed implementation can receive
 * calls made from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Persistence
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.persistence']/interface[@name='Designer']"
    [Register("com/zenteza/warren/persistence/Designer", "", "Com.Zenteza.Warren.Persistence.IDesignerInvoker")]
    public interface IDesigner : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.persistence']/interface[@name='Designer']/method[@name='clearCache' and count(parameter)=0]"
        [Register("clearCache", "()V", "GetClearCacheHandler:Com.Zenteza.Warren.Persistence.IDesignerInvoker, Draronor.Advertising.Zenteza.Binding")]
        void ClearCache();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.persistence']/interface[@name='Designer']/method[@name='deleteAssets' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("deleteAssets", "(Ljava/lang/String;)V", "GetDeleteAssets_Ljava_lang_String_Handler:Com.Zenteza.Warren.Persistence.IDesignerInvoker, Draronor.Advertising.Zenteza.Binding")]
        void DeleteAssets(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.persistence']/interface[@name='Designer']/method[@name='getAssetDirectory' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register("getAssetDirectory", "(Ljava/lang/String;)Ljava/io/File;", "GetGetAssetDirectory_Ljava_lang_String_Handler:Com.Zenteza.Warren.Persistence.IDesignerInvoker, Draronor.Advertising.Zenteza.Binding")]
        global::Java.IO.File GetAssetDirectory(string p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.persistence']/interface[@name='Designer']/method[@name='getCacheDirectory' and count(parameter)=0]"
        global::Java.IO.File CacheDirectory {
            // Java getCacheDirectory, signature ()Ljava/io/File;, becomes the read-only
            // CacheDirectory property. The value is a Java.IO.File wrapper, so a caller that needs
            // a System.IO path must first read the file's path string.
            [Register("getCacheDirectory", "()Ljava/io/File;", "GetGetCacheDirectoryHandler:Com.Zenteza.Warren.Persistence.IDesignerInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }
    }
}
