/*
 * Presents a Java object carrying a last-creative string and a total count; both properties read
 * or write the Java fields through JNI on each access rather than keeping managed copies. Lookups
 * go through the static _members table keyed by name and JNI signature. The two-argument
 * constructor makes a new Java object, and the protected handle constructor wraps one that already
 * exists.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
using Com.Zenteza.Warren.Vision;

namespace Com.Zenteza.Warren.Vision
{
    [global::Android.Runtime.Register ("com/zenteza/warren/vision/VisionAggregationInfo", DoNotGenerateAcw=true)]
    public class VisionAggregationInfo : global::Java.Lang.Object {
        [global::Android.Runtime.Register ("lastCreative")]
        public string LastCreative {
            get {
                // Reading converts the Java string to a .NET string and lets go of the temporary
                // local reference that GetObjectValue produced.
                return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("lastCreative.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                // A fresh Java string is made for each assignment; its local reference is deleted
                // in finally once the field holds the string.
                IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
                try {
                    _members.InstanceFields.SetValue ("lastCreative.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (native_value));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
                }
            }
        }

        [global::Android.Runtime.Register ("totalCount")]
        public int TotalCount {
            get {
                // The key 'totalCount.I' must match the Java field's name and int type exactly,
                // since the lookup uses both.
                return _members.InstanceFields.GetInt32Value ("totalCount.I", this);
            }
            set {
                _members.InstanceFields.SetValue ("totalCount.I", this, value);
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

        /// <summary>
        /// The runtime uses this to wrap an existing Java object; transfer says whether the given
        /// reference becomes owned by this peer.
        /// </summary>
        protected VisionAggregationInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        static readonly JniPeerMembers _members =  new XAPeerMembers ("com/zenteza/warren/vision/VisionAggregationInfo", typeof (VisionAggregationInfo));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.vision']/class[@name='VisionAggregationInfo']/constructor[@name='VisionAggregationInfo' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
        [global::Android.Runtime.Register (".ctor", "(ILjava/lang/String;)V", "")]
        public unsafe VisionAggregationInfo (int p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when a Java object is already attached, as when construction started
            // on the Java side.
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // The int comes first here, matching (ILjava/lang/String;)V; swapping the slots
                // would pass the int where Java expects a string reference.
                __args [0] = new JniArgumentValue (p0);
                __args [1] = new JniArgumentValue (native_p1);
                var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;)V", this.GetType (), __args);
                // SetHandle takes over the local reference from StartCreateInstance and ties this
                // peer to the new object before FinishCreateInstance completes construction.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;)V", this, __args);
            } finally {
                // The string's local reference is released only after construction, since slot 1
                // refers to it until then.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
            }
        }

    }
}
