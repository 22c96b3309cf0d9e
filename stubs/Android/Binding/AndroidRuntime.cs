/*
 * Stands in for Mono.Android's Android.Runtime: the attributes, handle types and JNIEnv calls that
 * generated Java bindings use. There is no Java VM here, so no JNI call reaches anything: handles
 * stay zero, lookups give nothing and calls give default values.
 */
using System;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed partial class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
            : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; set; }
        public string Connector { get; set; }
        public bool DoNotGenerateAcw { get; set; }
    }

    /// <summary>
    /// Only two of the values exist here; Mono.Android's enum also has TransferGlobalRef (2), so a
    /// binding that passes it does not compile against this stub.
    /// </summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
    }

    public partial interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public partial class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType)
            : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    /// <summary>
    /// One argument of an old-style JNIEnv call; primitives and references share one slot.
    /// </summary>
    public partial struct JValue
    {
        readonly long value;

        public JValue(IntPtr value)
        {
            this.value = value;
        }

        public JValue(int value)
        {
            this.value = value;
        }

        public JValue(long value)
        {
            this.value = value;
        }

        public JValue(bool value)
        {
            this.value = value ? 1 : 0;
        }

        public JValue(IJavaObject value)
        {
            this.value = value == null ? 0 : value.Handle;
        }
    }

    public static partial class JNINativeWrapper
    {
        /// <summary>
        /// Nothing calls in from Java here, so the delegate needs no exception wrapper.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    /// <summary>
    /// Creation calls offer only the params-array forms: a JValue* overload beside them would make
    /// a null argument ambiguous.
    /// </summary>
    public static unsafe partial class JNIEnv
    {
        public static IntPtr NewString(string text)
        {
            return IntPtr.Zero;
        }

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            return null;
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
        }

        public static void DeleteGlobalRef(IntPtr jobject)
        {
        }

        /// <summary>
        /// Gives back the handle it was given, where JNI makes a new global reference with a handle
        /// of its own; deleting either one later does nothing here.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr jobject)
        {
            return jobject;
        }

        public static IntPtr GetObjectClass(IntPtr jobject)
        {
            return IntPtr.Zero;
        }

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
        {
            return false;
        }

        public static string GetClassNameFromInstance(IntPtr jobject)
        {
            return null;
        }

        /// <summary>
        /// Returns the cached handle as it is and never fills it, so a zero cache stays zero;
        /// Mono.Android looks the class up by name when the cache is empty and stores the handle in
        /// the ref argument.
        /// </summary>
        public static IntPtr FindClass(string className, ref IntPtr cachedJniClassHandle)
        {
            return cachedJniClassHandle;
        }

        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            return IntPtr.Zero;
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : value.Handle;
        }

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            return null;
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod)
        {
            return IntPtr.Zero;
        }

        public static IntPtr CallObjectMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            return IntPtr.Zero;
        }

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod)
        {
            return false;
        }

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod, JValue* parms)
        {
            return false;
        }

        public static int CallIntMethod(IntPtr jobject, IntPtr jmethod)
        {
            return 0;
        }

        public static long CallLongMethod(IntPtr jobject, IntPtr jmethod)
        {
            return 0;
        }

        public static IntPtr StartCreateInstance(Type type, string jniCtorSignature, params JValue[] constructorParameters)
        {
            return IntPtr.Zero;
        }

        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters)
        {
            return IntPtr.Zero;
        }

        public static IntPtr StartCreateInstance(IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
        {
            return IntPtr.Zero;
        }

        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
        {
        }

        public static void FinishCreateInstance(IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] constructorParameters)
        {
        }
    }

    public partial class JavaList<T> : Java.Lang.Object
    {
        /// <summary>
        /// No Java list stands behind a handle here.
        /// </summary>
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return null;
        }

        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            return IntPtr.Zero;
        }
    }

    public partial class JavaArray<T> : Java.Lang.Object
    {
        /// <summary>
        /// No Java array stands behind a handle here.
        /// </summary>
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            return null;
        }

        public static IntPtr ToLocalJniHandle(IList<T> value)
        {
            return IntPtr.Zero;
        }
    }
}
