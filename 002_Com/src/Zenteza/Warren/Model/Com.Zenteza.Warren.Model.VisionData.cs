/*
 * Wraps a Java data object with four public fields, timestamp, creative, campaign and advertiser,
 * which share their names with the vision_data columns. The properties read and write those fields
 * directly through JNI field access rather than through Java getters or setters. Each property
 * goes through the shared _members cache using the field's name and JNI type, and the constructor
 * builds the Java object from a long and three strings.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Model
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionData']"
	[global::Android.Runtime.Register("com/zenteza/warren/model/VisionData", DoNotGenerateAcw=true)]
	public class VisionData : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionData']/field[@name='advertiser']"
		[Register ("advertiser")]
		public string Advertiser {
			// Reading fetches the field as a Java string reference and converts it;
			// TransferLocalRef makes GetString release that reference after copying.
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("advertiser.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// The setter builds a temporary Java string, stores it into the field, then
				// deletes its own local reference in finally; the field keeps the string alive on
				// the Java side.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("advertiser.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionData']/field[@name='campaign']"
		[Register ("campaign")]
		public string Campaign {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("campaign.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("campaign.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionData']/field[@name='creative']"
		[Register ("creative")]
		public string Creative {
			get { return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("creative.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("creative.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionData']/field[@name='timestamp']"
		[Register ("timestamp")]
		public long Timestamp {
			// "J" is the JNI signature for long, so the value moves as a primitive with no
			// references to free.
			get { return _members.InstanceFields.GetInt64Value ("timestamp.J", this); }
			set { _members.InstanceFields.SetValue ("timestamp.J", this, value); }
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/model/VisionData", typeof (VisionData));
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/zenteza/warren/model/VisionData", ref java_class_handle);
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (VisionData); }
		}

		protected VisionData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren.model']/class[@name='VisionData']/constructor[@name='VisionData' and count(parameter)=4 and parameter[1][@type='long'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
		[Register (".ctor", "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe VisionData (long p0, string p1, string p2, string p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The signature lists one long and then three String parameters, matching p0 to p3,
			// and must stay in step with the argument array below.
			const string __id = "(JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";

			if (Handle != IntPtr.Zero)
				return;

			// The three Java strings are made before try so the finally can delete each one
			// whether construction succeeds or throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// Creation takes two steps: StartCreateInstance, given GetType() so a managed
				// subclass is handled, returns the new reference, SetHandle adopts it, and then
				// FinishCreateInstance completes construction with the same arguments.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}
	}
}
