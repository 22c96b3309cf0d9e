/*
 * Binds a Java interface with two read-only queries, an initialization flag and a set of placement
 * names. Each Java getter is mapped to a C# property through its Register attribute.
 */
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='ZentezaStaticApi']"
    [Register("com/zenteza/warren/ZentezaStaticApi", "", "Com.Zenteza.Warren.IZentezaStaticApiInvoker")]
    public interface IZentezaStaticApi : global::Android.Runtime.IJavaObject
    {

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='ZentezaStaticApi']/method[@name='isInitialized' and count(parameter)=0]"
        bool IsInitialized {
            // Java isInitialized, signature ()Z, is a boolean getter, so the binding exposes it as
            // the IsInitialized property rather than as a method.
            [Register("isInitialized", "()Z", "GetIsInitializedHandler:Com.Zenteza.Warren.IZentezaStaticApiInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/interface[@name='ZentezaStaticApi']/method[@name='getValidPlacements' and count(parameter)=0]"
        global::System.Collections.Generic.ICollection<string> ValidPlacements {
            // getValidPlacements returns a java.util.Collection. The binding surfaces it as
            // ICollection<string>, so its elements arrive as .NET strings and need no casting.
            [Register("getValidPlacements", "()Ljava/util/Collection;", "GetGetValidPlacementsHandler:Com.Zenteza.Warren.IZentezaStaticApiInvoker, Draronor.Advertising.Zenteza.Binding")]
            get;
        }
    }
}
