/*
 * Wraps a Java object that implements WebAdContract so .NET code can hold it as IWebAdContract.
 * The constructor checks the object's type and keeps a global reference to its runtime class until
 * Dispose releases it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;
	
namespace Com.Zenteza.Warren.UI.Contract {
	[global::Android.Runtime.Register ("com/zenteza/warren/ui/contract/WebAdContract", DoNotGenerateAcw=true)]
	internal class IWebAdContractInvoker : global::Java.Lang.Object, global::Com.Zenteza.Warren.UI.Contract.IWebAdContract {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/ui/contract/WebAdContract", typeof (IWebAdContractInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new global::Com.Zenteza.Warren.UI.Contract.IWebAdContract GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IWebAdContract> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects a handle whose object is not a WebAdContract, naming its actual Java class
			// in the InvalidCastException, before the base constructor takes ownership.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.ui.contract.WebAdContract"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the class reference once and zeroes it, so a second Dispose skips the delete.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IWebAdContractInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference; it is promoted to a global one so it stays
			// valid after this call, and the local is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

	}
}
