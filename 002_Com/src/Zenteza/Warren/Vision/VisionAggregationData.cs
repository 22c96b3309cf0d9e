/*
 * Presents a Java object holding an id string, a view count and a last timestamp as a .NET object.
 * Its properties read and write the Java instance fields through JNI on each access, so nothing is
 * cached on the managed side. All field and constructor lookups go through the static _members
 * table, keyed by member name plus JNI signature. New objects come from the three-argument
 * constructor, while an object already living in Java is wrapped through the protected handle
 * constructor.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Com.Zenteza.Warren.Vision;

namespace Com.Zenteza.Warren.Vision
{
    [global::Android.Runtime.Register ("com/zenteza/warren/vision/VisionAggregationData", DoNotGenerateAcw=true)]
    public class VisionAggregationData : global::Java.Lang.Object {
        [global::Android.Runtime.Register ("id")]
        public string Id {
            get {
                // GetObjectValue returns a local reference to the Java string; TransferLocalRef
                // lets GetString convert it and release that reference, so repeated reads do not
                // accumulate local references.
                return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("id.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // The field store does not consume this local reference, so the finally block
                // deletes it even if SetValue throws; the Java field keeps its own hold on the
                // string.
                IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
                try {
                    _members.InstanceFields.SetValue ("id.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [global::Android.Runtime.Register ("lastTimeStamp")]
        public long LastTimeStamp {
            get {
                // The key pairs the field name with its JNI type, J for a 64-bit long; it has to
                // match the Java declaration or the lookup fails at run time.
                return _members.InstanceFields.GetInt64Value ("lastTimeStamp.J", this);
            }
            set {
                _members.InstanceFields.SetValue ("lastTimeStamp.J", this, value);
            }
        }

        [global::Android.Runtime.Register ("viewCount")]
        public int ViewCount {
            get {
                return _members.InstanceFields.GetInt32Value ("viewCount.I", this);
            }
            set {
                _members.InstanceFields.SetValue ("viewCount.I", this, value);
            }
        }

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
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        protected VisionAggregationData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/zenteza/warren/vision/VisionAggregationData", typeof (VisionAggregationData));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.vision']/class[@name='VisionAggregationData']/constructor[@name='VisionAggregationData' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='long']]"
        [global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;IJ)V", "")]
        public unsafe VisionAggregationData (string p0, int p1, long p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is already set when the Java side built the object and the runtime is
            // attaching this peer to it; running the Java constructor again would create a second
            // object.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                // Slots follow the signature (Ljava/lang/String;IJ)V in order, so p0 goes as a
                // string reference, p1 as an int and p2 as a long.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue (native_p0);
                __args [1] = new JniArgumentValue (p1);
                __args [2] = new JniArgumentValue (p2);
                var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;IJ)V", this.GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;IJ)V", this, __args);
            } finally {
                // native_p0 is freed only after FinishCreateInstance, because the argument slots
                // point at it until the Java constructor has run.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

    }
}
