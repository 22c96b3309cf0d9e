/*
 * Lets C# code call a Java generic cache-policy interface through the Xamarin.Android binding
 * layer, or supply its own implementation of it. Each member's Register attribute names the Java
 * method and its JNI signature. The connector string names a handler on ICachePolicyInvoker in the
 * binding assembly, which the runtime uses to route calls from Java into a managed implementation.
 * The Java type parameter T is erased, so Put and Remove accept any Java.Lang.Object. The
 * signature (Ljava/lang/Object;J)V shows this for Put, which also takes a trailing 64-bit long.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Downloader
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren.downloader']/interface[@name='CachePolicy']"
    [Register("com/zenteza/warren/downloader/CachePolicy", "", "Com.Zenteza.Warren.Downloader.ICachePolicyInvoker")]
    [global::Java.Interop.JavaTypeParameters(new string[] { "T" })]
    public interface ICachePolicy : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.downloader']/interface[@name='CachePolicy']/method[@name='clean' and count(parameter)=0]"
        [Register("clean", "()V", "GetCleanHandler:Com.Zenteza.Warren.Downloader.ICachePolicyInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Clean();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.downloader']/interface[@name='CachePolicy']/method[@name='load' and count(parameter)=0]"
        [Register("load", "()V", "GetLoadHandler:Com.Zenteza.Warren.Downloader.ICachePolicyInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Load();

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.downloader']/interface[@name='CachePolicy']/method[@name='put' and count(parameter)=2 and parameter[1][@type='T'] and parameter[2][@type='long']]"
        [Register("put", "(Ljava/lang/Object;J)V", "GetPut_Ljava_lang_Object_JHandler:Com.Zenteza.Warren.Downloader.ICachePolicyInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Put(global::Java.Lang.Object p0, long p1);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.downloader']/interface[@name='CachePolicy']/method[@name='remove' and count(parameter)=1 and parameter[1][@type='T']]"
        [Register("remove", "(Ljava/lang/Object;)V", "GetRemove_Ljava_lang_Object_Handler:Com.Zenteza.Warren.Downloader.ICachePolicyInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Remove(global::Java.Lang.Object p0);

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.downloader']/interface[@name='CachePolicy']/method[@name='save' and count(parameter)=0]"
        [Register("save", "()V", "GetSaveHandler:Com.Zenteza.Warren.Downloader.ICachePolicyInvoker, Draronor.Advertising.Zenteza.Binding")]
        void Save();
        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren.downloader']/interface[@name='CachePolicy']/method[@name='getOrderedCacheItems' and count(parameter)=0]"
        IList OrderedCacheItems {
            // Java getOrderedCacheItems, signature ()Ljava/util/List;, becomes the read-only
            // OrderedCacheItems property. Because T is erased, the list comes back as a
            // non-generic IList. Each element therefore reads back as object, and callers must
            // cast it to the type they expect before using it.
            [Register("getOrderedCacheItems", "()Ljava/util/List;", "GetGetOrderedCacheItemsHandler:Com.Zenteza.Warren.Downloader.ICachePolicyInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }
    }
}
