/*
 * Stands in for Java.Interop (the peer/JNI layer under Mono.Android): the members that generated
 * Java bindings call. There is no Java VM here, so no JNI call reaches anything: lookups give
 * empty references and invocations give default values.
 */
using System;

namespace Java.Interop
{
    /// <summary>
    /// Marks a managed peer of a Java object.
    /// </summary>
    public partial interface IJavaPeerable
    {
    }

    public partial struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    /// <summary>
    /// One JNI call argument; primitives and references share one slot.
    /// </summary>
    public partial struct JniArgumentValue
    {
        readonly long value;

        public JniArgumentValue(IntPtr value)
        {
            this.value = value;
        }

        public JniArgumentValue(int value)
        {
            this.value = value;
        }

        public JniArgumentValue(long value)
        {
            this.value = value;
        }

        public JniArgumentValue(bool value)
        {
            this.value = value ? 1 : 0;
        }
    }

    public partial class JniType
    {
        /// <summary>
        /// Nothing sets this, so it is always the default reference with a zero handle, where
        /// Java.Interop gives the reference of the loaded Java class.
        /// </summary>
        public JniObjectReference PeerReference { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public partial class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters)
        {
            TypeParameters = typeParameters;
        }

        public string[] TypeParameters { get; }
    }

    /// <summary>
    /// The members of one bound Java type, by JNI name.
    /// </summary>
    public partial class JniPeerMembers
    {
        /// <summary>
        /// The JNI type name is dropped and nothing keeps it, unlike Java.Interop, where the
        /// members keep it as JniPeerTypeName and look the Java class up by it.
        /// </summary>
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType();
            InstanceMethods = new JniInstanceMethods();
            StaticMethods = new JniStaticMethods();
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields();
        }

        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        public sealed unsafe partial class JniInstanceMethods
        {
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                return default;
            }

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return default;
            }

            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return default;
            }

            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return default;
            }

            public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return default;
            }

            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return default;
            }

            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return default;
            }

            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return default;
            }

            public long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return default;
            }
        }

        public sealed unsafe partial class JniStaticMethods
        {
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
            {
                return default;
            }

            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters)
            {
            }
        }

        public sealed partial class JniInstanceFields
        {
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self)
            {
                return default;
            }

            public bool GetBooleanValue(string encodedMember, IJavaPeerable self)
            {
                return default;
            }

            public int GetInt32Value(string encodedMember, IJavaPeerable self)
            {
                return default;
            }

            public long GetInt64Value(string encodedMember, IJavaPeerable self)
            {
                return default;
            }

            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value)
            {
            }

            public void SetValue(string encodedMember, IJavaPeerable self, bool value)
            {
            }

            public void SetValue(string encodedMember, IJavaPeerable self, int value)
            {
            }

            public void SetValue(string encodedMember, IJavaPeerable self, long value)
            {
            }
        }

        public sealed partial class JniStaticFields
        {
            public JniObjectReference GetObjectValue(string encodedMember)
            {
                return default;
            }
        }
    }

    public static partial class JavaObjectExtensions
    {
        /// <summary>
        /// Without a Java VM a peer only converts to what its managed type already is.
        /// </summary>
        public static TResult JavaCast<TResult>(this Android.Runtime.IJavaObject instance)
            where TResult : class, Android.Runtime.IJavaObject
        {
            // A plain C# cast: null gives null, and a peer whose managed type does not implement
            // TResult throws InvalidCastException, where Mono.Android makes a new TResult peer for
            // a Java object of that class.
            return (TResult)instance;
        }
    }

    /// <summary>
    /// Backs the C# events of generated bindings: one implementor per listener slot, registered
    /// with the first handler and unregistered when its last handler goes.
    /// </summary>
    public static partial class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor,
            Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = implementor?.Target as TImplementor;
            if (impl == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }

            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor,
            Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            TImplementor impl = implementor?.Target as TImplementor;
            if (impl == null)
            {
                return;
            }

            remove(impl);
            if (empty(impl))
            {
                unsetListener(impl);
                impl.Dispose();
                implementor = null;
            }
        }
    }

    public static partial class TypeManager
    {
        /// <summary>
        /// No Java VM asks for Java-to-managed type mappings here, so nothing is kept.
        /// </summary>
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
        }

        /// <summary>
        /// Mappings are "java/type:Managed.Type, Assembly" entries; an unmapped type gives null.
        /// </summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            // Entries are scanned in order and the first with the prefix wins, so the array need
            // not be sorted, unlike Mono.Android, which binary-searches a sorted array; for "a/B"
            // an entry "a/B:A.B, Asm" gives "A.B, Asm".
            string prefix = javaType + ":";
            foreach (string mapping in mappings)
            {
                if (mapping.StartsWith(prefix, StringComparison.Ordinal))
                {
                    return mapping.Substring(prefix.Length);
                }
            }

            return null;
        }
    }
}
