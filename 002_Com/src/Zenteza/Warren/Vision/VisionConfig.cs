/*
 * Presents a Java configuration object: an enabled flag, a string array of aggregation filters, an
 * int array of time windows and a nested Limits object whose device, mobile and wifi ints live in
 * their own Java class. Each property reads or writes the matching Java field through JNI when
 * accessed, and arrays and the Limits object are passed across as JNI references and converted at
 * the boundary. VisionConfig and Limits each keep their own static _members table, so the
 * signature strings in each class resolve against the right Java class. Both classes are created
 * through their no-argument constructors or wrapped from existing Java objects by their protected
 * handle constructors.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Com.Zenteza.Warren.Vision;

namespace Com.Zenteza.Warren.Vision
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren.vision']/class[@name='VisionConfig']"
    [global::Android.Runtime.Register ("com/zenteza/warren/vision/VisionConfig", DoNotGenerateAcw=true)]
    public class VisionConfig : global::Java.Lang.Object {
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

        /// <summary>
        /// The Java.Lang.Object base compares ThresholdType with the object's runtime type to
        /// choose between virtual and non-virtual Java calls, and uses ThresholdClass as the class
        /// for the non-virtual ones.
        /// </summary>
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
        /// Wraps a Java VisionConfig that already exists instead of creating one; transfer decides
        /// who owns the passed reference.
        /// </summary>
        protected VisionConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Every field key in VisionConfig resolves against this Java class path, so it has to name
        /// the class that declares enabled, viewLimit and the two arrays.
        /// </summary>
        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/zenteza/warren/vision/VisionConfig", typeof (VisionConfig));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.vision']/class[@name='VisionConfig']/constructor[@name='VisionConfig' and count(parameter)=0]"
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe VisionConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A set Handle means the Java object already exists and only needs this peer, so
            // construction stops here.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // With no parameters the argument pointer is null; StartCreateInstance gets the
                // runtime type so a managed subclass is created as its own Java type.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                // TransferLocalRef makes this peer the owner of the new reference, so it must not
                // be deleted separately.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        /// <summary>
        /// Nested peer for the Java inner class VisionConfig$Limits; it derives from
        /// Java.Lang.Object, not from VisionConfig, so it shares no fields with the outer class.
        /// </summary>
        [global::Android.Runtime.Register ("com/zenteza/warren/vision/VisionConfig$Limits", DoNotGenerateAcw = true)]
        public class Limits : global::Java.Lang.Object {
            [global::Android.Runtime.Register ("device")]
            public int Device {
                get {
                    // Reads the Java int field device on each access; nothing is stored in the
                    // managed object.
                    return _members.InstanceFields.GetInt32Value ("device.I", this);
                }
                set {
                    _members.InstanceFields.SetValue ("device.I", this, value);
                }
            }

            [global::Android.Runtime.Register ("mobile")]
            public int Mobile {
                get {
                    return _members.InstanceFields.GetInt32Value ("mobile.I", this);
                }
                set {
                    _members.InstanceFields.SetValue ("mobile.I", this, value);
                }
            }

            [global::Android.Runtime.Register ("wifi")]
            public int Wifi {
                get {
                    return _members.InstanceFields.GetInt32Value ("wifi.I", this);
                }
                set {
                    _members.InstanceFields.SetValue ("wifi.I", this, value);
                }
            }

            /// <summary>
            /// Returns the class handle of VisionConfig$Limits from the nested _members, not the
            /// outer class's handle, even though both members share the name class_ref.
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

            protected Limits (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Inside Limits this static field hides the outer VisionConfig._members, so the
            /// device, mobile and wifi keys resolve against VisionConfig$Limits.
            /// </summary>
            static readonly JniPeerMembers _members =  new XAPeerMembers ("com/zenteza/warren/vision/VisionConfig$Limits", typeof (Limits));

            // Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.vision']/class[@name='VisionConfig.Limits']/constructor[@name='VisionConfig.Limits' and count(parameter)=0]"
            [global::Android.Runtime.Register (".ctor", "()V", "")]
            public unsafe Limits () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Same early return as the outer constructor: an already attached Java object is
                // left as it is.
                if (Handle != IntPtr.Zero)
                    return;

                try {
                    var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
                    SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
                } finally {
                }
            }

        }

        [global::Android.Runtime.Register ("aggregationFilters")]
        public System.Collections.Generic.IList<string> AggregationFilters {
            get {
                // The [Ljava/lang/String; signature marks a Java String array; JavaArray<string>
                // turns the returned reference into an IList, and TransferLocalRef hands it the
                // local reference to release.
                return global::Android.Runtime.JavaArray<string>.FromJniHandle (_members.InstanceFields.GetObjectValue ("aggregationFilters.[Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // ToLocalJniHandle builds a Java String array from the list; the field then holds
                // that array, and the temporary local reference is deleted in finally.
                IntPtr native_value = global::Android.Runtime.JavaArray<string>.ToLocalJniHandle (value);
                try {
                    _members.InstanceFields.SetValue ("aggregationFilters.[Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [global::Android.Runtime.Register ("aggregationTimeWindows")]
        public System.Collections.Generic.IList<int> AggregationTimeWindows {
            get {
                return global::Android.Runtime.JavaArray<int>.FromJniHandle (_members.InstanceFields.GetObjectValue ("aggregationTimeWindows.[I", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                IntPtr native_value = global::Android.Runtime.JavaArray<int>.ToLocalJniHandle (value);
                try {
                    _members.InstanceFields.SetValue ("aggregationTimeWindows.[I", this, new global::Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [global::Android.Runtime.Register ("enabled")]
        public bool Enabled {
            get {
                // Z is the JNI code for boolean, so this maps directly to the Java boolean field
                // enabled.
                return _members.InstanceFields.GetBooleanValue ("enabled.Z", this);
            }
            set {
                _members.InstanceFields.SetValue ("enabled.Z", this, value);
            }
        }

        [global::Android.Runtime.Register ("viewLimit")]
        public global::Com.Zenteza.Warren.Vision.VisionConfig.Limits ViewLimit {
            get {
                // GetObject finds or creates the managed Limits peer for the Java object in the
                // field and takes over the local reference.
                return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.Vision.VisionConfig.Limits> (_members.InstanceFields.GetObjectValue ("viewLimit.Lcom/zenteza/warren/vision/VisionConfig$Limits;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // The field stores a reference to the Limits peer's Java object, so later changes
                // made through that same peer also show through ViewLimit; only the extra local
                // reference is deleted.
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
                try {
                    _members.InstanceFields.SetValue ("viewLimit.Lcom/zenteza/warren/vision/VisionConfig$Limits;", this, new global::Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }
    }
}
