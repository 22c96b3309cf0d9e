/*
 * Lets .NET code read a set of Java-side settings (an Android ID opt-out flag, a banner-refresh
 * switch and three storage sizes) and assemble them through a fluent Java builder. ZentezaSettings
 * itself exposes only getters, each a JNI call into the Java object on every read, and its peers
 * are created by the runtime since its constructor is internal. Builder wraps the Java builder:
 * each setter calls the Java method and wraps the builder it returns, and Build wraps the
 * resulting settings object. Each Builder method also has a static n_ entry point and a lazily
 * created delegate, named in its Register attribute, through which Java can reach a managed
 * subclass's override.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Zenteza.Warren;

namespace Com.Zenteza.Warren
{
    /// <summary>
    /// Managed peer for the Java ZentezaSettings class. DoNotGenerateAcw means no Android callable
    /// wrapper is generated, so Java code never sees this as a subclass. Instances only ever come
    /// from Java, through Builder.Build.
    /// </summary>
    [global::Android.Runtime.Register ("com/zenteza/warren/ZentezaSettings", DoNotGenerateAcw=true)]
    public sealed class ZentezaSettings : global::Java.Lang.Object {
        /// <summary>
        /// JNI class handle for com/zenteza/warren/ZentezaSettings, read from the static member
        /// table.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            // With the class sealed, the runtime type always equals ThresholdType, so calls on
            // this peer never need the non-virtual path that ThresholdClass serves.
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Internal, so code outside this assembly cannot wrap a raw handle itself; the runtime
        /// uses it when a Java ZentezaSettings reaches managed code, as in Build.
        /// </summary>
        internal ZentezaSettings (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/zenteza/warren/ZentezaSettings", typeof (ZentezaSettings));


        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings']/method[@name='getAndroidIdOptOut' and count(parameter)=0]"
        public unsafe global::System.Boolean AndroidIdOptOut {
            [Register ("getAndroidIdOptOut", "()Z", "")]
            get {
                const string __id = "getAndroidIdOptOut.()Z";
                // InvokeAbstractBooleanMethod dispatches virtually on the Java object, which is
                // enough for a sealed peer with no managed overrides; each read is a fresh JNI
                // call into getAndroidIdOptOut.
                return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings']/method[@name='getBannerRefreshDisabled' and count(parameter)=0]"
        public unsafe global::System.Boolean BannerRefreshDisabled {
            [Register ("getBannerRefreshDisabled", "()Z", "")]
            get {
                const string __id = "getBannerRefreshDisabled.()Z";
                // Returns the Java getter's boolean as is; the call crosses JNI on every read, so
                // callers reading it in a loop pay that cost each time.
                return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings']/method[@name='getMaximumStorageForCleverCache' and count(parameter)=0]"
        public unsafe global::System.Int64 MaximumStorageForCleverCache {
            [Register ("getMaximumStorageForCleverCache", "()J", "")]
            get {
                const string __id = "getMaximumStorageForCleverCache.()J";
                // ()J means a Java long, surfaced as Int64; this side applies no unit or range
                // conversion to it.
                return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings']/method[@name='getMinimumSpaceForAd' and count(parameter)=0]"
        public unsafe global::System.Int64 MinimumSpaceForAd {
            [Register ("getMinimumSpaceForAd", "()J", "")]
            get {
                const string __id = "getMinimumSpaceForAd.()J";
                return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
            }
        }


        // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings']/method[@name='getMinimumSpaceForInit' and count(parameter)=0]"
        public unsafe global::System.Int64 MinimumSpaceForInit {
            [Register ("getMinimumSpaceForInit", "()J", "")]
            get {
                const string __id = "getMinimumSpaceForInit.()J";
                // The three size getters share the same shape and differ only in the method key,
                // which must match the Java name and ()J signature exactly.
                return _members.InstanceMethods.InvokeAbstractInt64Method (__id, this, null);
            }
        }

        /// <summary>
        /// Peer for the nested Java class ZentezaSettings$Builder. The $ form is the JNI name for an
        /// inner class. Unlike its sealed outer class, this one can be subclassed.
        /// </summary>
        [global::Android.Runtime.Register ("com/zenteza/warren/ZentezaSettings$Builder", DoNotGenerateAcw = true)]
        public class Builder : global::Java.Lang.Object {
            /// <summary>
            /// The new modifier keeps this class_ref distinct from ZentezaSettings.class_ref; this
            /// one returns the handle for ZentezaSettings$Builder.
            /// </summary>
            internal static new IntPtr class_ref {
                get {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
            [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Used when GetObject must create a managed peer for a Java builder that has none yet.
            /// </summary>
            protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Own member table for ZentezaSettings$Builder; inside Builder it hides the outer
            /// _members, so every method key here resolves against the builder class.
            /// </summary>
            static readonly JniPeerMembers _members =  new XAPeerMembers ("com/zenteza/warren/ZentezaSettings$Builder", typeof (Builder));

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings.Builder']/constructor[@name='ZentezaSettings.Builder' and count(parameter)=0]"
            [Register (".ctor", "()V", "")]
            public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // An attached handle means the Java builder already exists, so no second one is
                // created.
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    // GetType() rather than typeof(Builder) lets a managed subclass be created as
                    // its own Java type.
                    global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
                } finally {
                }
            }

            /// <summary>
            /// Cached delegate for Java's build() callback; null until GetBuildHandler first runs,
            /// then reused.
            /// </summary>
            static Delegate cb_build;

            static Delegate GetBuildHandler ()
            {
                // The delegate is created on first request and kept in cb_build, so later
                // registrations get the same instance.
                if (cb_build == null)
                    cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
                return cb_build;
            }

            static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
            {
                // Runs when Java calls build() on an object whose managed peer overrides Build.
                // native__this is looked up with DoNotTransfer because the JNI caller still owns
                // that reference; the virtual Build call reaches the override, and its result goes
                // back to Java as a new local reference.
                return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Build ());
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings.Builder']/method[@name='build' and count(parameter)=0]"
            [Register ("build", "()Lcom/zenteza/warren/ZentezaSettings;", "GetBuildHandler")]
            public virtual unsafe global::Com.Zenteza.Warren.ZentezaSettings Build ()
            {
                // The key joins the Java method name and its JNI signature; a mismatch with the
                // Java side makes the method lookup fail.
                const string __id = "build.()Lcom/zenteza/warren/ZentezaSettings;";

                try {
                    // For a plain Builder this calls Java build() virtually; for a managed
                    // subclass it calls Builder's Java build() non-virtually, so an override that
                    // calls base.Build() does not loop back into itself.
                    global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    // TransferLocalRef lets GetObject take and release the returned local
                    // reference while finding or making the ZentezaSettings peer.
                    return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings> (__r.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }

            static Delegate cb_disableBannerRefresh;

            static Delegate GetDisableBannerRefreshHandler ()
            {
                // Lazily built like cb_build; the cast picks a delegate type matching
                // n_DisableBannerRefresh's two IntPtr parameters and IntPtr result.
                if (cb_disableBannerRefresh == null)
                    cb_disableBannerRefresh = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_DisableBannerRefresh);
                return cb_disableBannerRefresh;
            }

            static IntPtr n_DisableBannerRefresh (IntPtr jnienv, IntPtr native__this)
            {
                // Routes a Java disableBannerRefresh() call to the managed virtual, so a subclass
                // override runs; the returned builder is converted to a local reference for Java.
                return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DisableBannerRefresh ());
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings.Builder']/method[@name='disableBannerRefresh' and count(parameter)=0]"
            [Register ("disableBannerRefresh", "()Lcom/zenteza/warren/ZentezaSettings$Builder;", "GetDisableBannerRefreshHandler")]
            public virtual unsafe global::Com.Zenteza.Warren.ZentezaSettings.Builder DisableBannerRefresh ()
            {
                const string __id = "disableBannerRefresh.()Lcom/zenteza/warren/ZentezaSettings$Builder;";

                try {
                    // The Java method takes no arguments, so the argument pointer is null; the
                    // builder it returns is wrapped by GetObject below.
                    global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
                    return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }

            static Delegate cb_setAndroidIdOptOut_Z;

            static Delegate GetSetAndroidIdOptOut_ZHandler ()
            {
                // Unlike the no-argument handlers, this one casts to a delegate type that also
                // carries the bool parameter of n_SetAndroidIdOptOut_Z.
                if (cb_setAndroidIdOptOut_Z == null)
                    cb_setAndroidIdOptOut_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_SetAndroidIdOptOut_Z);
                return cb_setAndroidIdOptOut_Z;
            }

            static IntPtr n_SetAndroidIdOptOut_Z (IntPtr jnienv, IntPtr native__this, bool p0)
            {
                // p0 arrives already as a .NET bool and is passed unchanged to SetAndroidIdOptOut,
                // which a managed subclass may override.
                return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetAndroidIdOptOut (p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings.Builder']/method[@name='setAndroidIdOptOut' and count(parameter)=1 and parameter[1][@type='boolean']]"
            [Register ("setAndroidIdOptOut", "(Z)Lcom/zenteza/warren/ZentezaSettings$Builder;", "GetSetAndroidIdOptOut_ZHandler")]
            public virtual unsafe global::Com.Zenteza.Warren.ZentezaSettings.Builder SetAndroidIdOptOut (bool p0)
            {
                const string __id = "setAndroidIdOptOut.(Z)Lcom/zenteza/warren/ZentezaSettings$Builder;";

                // One stack slot holds the boolean for the (Z) signature; it lives only for this
                // call, which is all the JNI invoke needs.
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                try {
                    // The Java setter receives p0 as a JNI boolean; what it returns is wrapped as
                    // a Builder peer on the next line.
                    global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }

            static Delegate cb_setMaximumStorageForCleverCache_J;

            static Delegate GetSetMaximumStorageForCleverCache_JHandler ()
            {
                // Created once and reused; the delegate matches
                // n_SetMaximumStorageForCleverCache_J's long parameter.
                if (cb_setMaximumStorageForCleverCache_J == null)
                    cb_setMaximumStorageForCleverCache_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_SetMaximumStorageForCleverCache_J);
                return cb_setMaximumStorageForCleverCache_J;
            }

            static IntPtr n_SetMaximumStorageForCleverCache_J (IntPtr jnienv, IntPtr native__this, long p0)
            {
                // The Java long reaches the managed override as p0 with its full 64-bit range.
                return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetMaximumStorageForCleverCache (p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings.Builder']/method[@name='setMaximumStorageForCleverCache' and count(parameter)=1 and parameter[1][@type='long']]"
            [Register ("setMaximumStorageForCleverCache", "(J)Lcom/zenteza/warren/ZentezaSettings$Builder;", "GetSetMaximumStorageForCleverCache_JHandler")]
            public virtual unsafe global::Com.Zenteza.Warren.ZentezaSettings.Builder SetMaximumStorageForCleverCache (long p0)
            {
                const string __id = "setMaximumStorageForCleverCache.(J)Lcom/zenteza/warren/ZentezaSettings$Builder;";

                // p0 is passed as a 64-bit Java long, matching the J in the signature, so values
                // beyond the int range get through intact.
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                try {
                    // The Java return value is a builder reference; whether it is the same Java
                    // object as this is decided by the Java method, and GetObject wraps whatever
                    // comes back.
                    global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }

            static Delegate cb_setMinimumSpaceForAd_J;

            static Delegate GetSetMinimumSpaceForAd_JHandler ()
            {
                // Same lazy caching as the other handlers, kept in its own static field so each
                // Java method has a distinct delegate.
                if (cb_setMinimumSpaceForAd_J == null)
                    cb_setMinimumSpaceForAd_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_SetMinimumSpaceForAd_J);
                return cb_setMinimumSpaceForAd_J;
            }

            static IntPtr n_SetMinimumSpaceForAd_J (IntPtr jnienv, IntPtr native__this, long p0)
            {
                // Java-to-managed path for setMinimumSpaceForAd: peer lookup without ownership,
                // virtual call, result returned as a local reference.
                return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetMinimumSpaceForAd (p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings.Builder']/method[@name='setMinimumSpaceForAd' and count(parameter)=1 and parameter[1][@type='long']]"
            [Register ("setMinimumSpaceForAd", "(J)Lcom/zenteza/warren/ZentezaSettings$Builder;", "GetSetMinimumSpaceForAd_JHandler")]
            public virtual unsafe global::Com.Zenteza.Warren.ZentezaSettings.Builder SetMinimumSpaceForAd (long p0)
            {
                const string __id = "setMinimumSpaceForAd.(J)Lcom/zenteza/warren/ZentezaSettings$Builder;";

                // A single long slot on the stack; no JNI reference is made for a primitive
                // argument, so nothing needs deleting afterwards.
                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                try {
                    global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }

            static Delegate cb_setMinimumSpaceForInit_J;

            static Delegate GetSetMinimumSpaceForInit_JHandler ()
            {
                // Created on the first request and reused afterwards, as with the other Builder
                // handlers.
                if (cb_setMinimumSpaceForInit_J == null)
                    cb_setMinimumSpaceForInit_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPJ_L) n_SetMinimumSpaceForInit_J);
                return cb_setMinimumSpaceForInit_J;
            }

            static IntPtr n_SetMinimumSpaceForInit_J (IntPtr jnienv, IntPtr native__this, long p0)
            {
                // Calls the virtual SetMinimumSpaceForInit so a subclass override runs, then hands
                // Java a local reference to the returned builder.
                return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetMinimumSpaceForInit (p0));
            }

            // Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='ZentezaSettings.Builder']/method[@name='setMinimumSpaceForInit' and count(parameter)=1 and parameter[1][@type='long']]"
            [Register ("setMinimumSpaceForInit", "(J)Lcom/zenteza/warren/ZentezaSettings$Builder;", "GetSetMinimumSpaceForInit_JHandler")]
            public virtual unsafe global::Com.Zenteza.Warren.ZentezaSettings.Builder SetMinimumSpaceForInit (long p0)
            {
                // The key must match setMinimumSpaceForInit's Java name and its (J) signature
                // returning ZentezaSettings$Builder.
                const string __id = "setMinimumSpaceForInit.(J)Lcom/zenteza/warren/ZentezaSettings$Builder;";

                var __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (p0);
                try {
                    // Same dispatch rule as Build: virtual on a plain Builder, non-virtual to
                    // Builder's own Java method from a managed subclass.
                    global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                    return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.ZentezaSettings.Builder> (__r.Handle, JniHandleOwnership.TransferLocalRef);
                } finally {
                }
            }

        }
    }
}
