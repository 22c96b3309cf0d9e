/*
 * Lets managed code use a Java network-state object and lets Java call managed overrides of it.
 * Each public member forwards to the Java method with the matching name and signature through the
 * shared _members table. In the other direction, each static Get...Handler builds a cached
 * delegate over an n_ function, which finds the managed peer and calls the member. The nested
 * listener interface has two managed peers: an invoker that calls a Java listener's onChanged, and
 * an implementor that is a Java object raising a managed EventHandler with NetworkEventArgs.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren.Utility
{
	[Register ("com/zenteza/warren/utility/NetworkProvider", DoNotGenerateAcw = true)]
	public class NetworkProvider : Java.Lang.Object
	{
		// Fields

		[Register ("TYPE_NONE")]
		public const int TypeNone = -1;

		/// <summary>
		/// These callback delegates stay null until their Get...Handler is first asked for them.
		/// After that the same delegate is returned, so each Java callback is bound to a single
		/// delegate.
		/// </summary>
		static Delegate cb_getCurrentNetworkType;
		static Delegate cb_addListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_;
		static Delegate cb_onNetworkChanged;
		static Delegate cb_removeListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_;

		/// <summary>
		/// _members resolves the Java class by name and performs every method lookup below. Calls
		/// are keyed by "name.signature" strings, such as "getCurrentNetworkType.()I".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/utility/NetworkProvider", typeof (NetworkProvider));

		/// <summary>
		/// This reads the class handle held by _members rather than creating a separate reference,
		/// so nothing here needs releasing.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This wraps an existing Java reference. transfer decides whether the wrapper takes over
		/// the handle or only borrows it.
		/// </summary>
		protected NetworkProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Methods

		static Delegate GetGetCurrentNetworkTypeHandler ()
		{
			// The delegate is created on the first request only; later calls return the cached
			// one.
			if (cb_getCurrentNetworkType == null)
				cb_getCurrentNetworkType = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetCurrentNetworkType));
			return cb_getCurrentNetworkType;
		}

		/// <summary>
		/// Java enters here. DoNotTransfer borrows the caller's reference instead of taking
		/// ownership, and reading the virtual property lets a managed override supply the int.
		/// </summary>
		static int n_GetCurrentNetworkType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<NetworkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CurrentNetworkType;
		}

		public virtual unsafe int CurrentNetworkType {
			[Register ("getCurrentNetworkType", "()I", "GetGetCurrentNetworkTypeHandler")]
			get {
				// null is passed because getCurrentNetworkType takes no arguments.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getCurrentNetworkType.()I", this, null);
			}
		}

		static Delegate GetAddListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_Handler ()
		{
			if (cb_addListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_ == null)
				cb_addListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_AddListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_));
			return cb_addListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_;
		}

		static void n_AddListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both handles are borrowed. A Java listener with no managed peer is wrapped by
			// INetworkListenerInvoker, the type named in the interface's Register attribute.
			var __this = Java.Lang.Object.GetObject<NetworkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = Java.Lang.Object.GetObject<INetworkListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddListener (listener);
		}

		[Register ("addListener", "(Lcom/zenteza/warren/utility/NetworkProvider$NetworkListener;)V", "GetAddListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_Handler")]
		public virtual unsafe void AddListener (INetworkListener p0)
		{
			try {
				// This is a single stack slot for the one Java argument. A null listener becomes
				// IntPtr.Zero, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addListener.(Lcom/zenteza/warren/utility/NetworkProvider$NetworkListener;)V", this, __args);
			} finally {
				// KeepAlive holds p0 reachable until the Java call has returned, so its handle
				// cannot be finalized while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		[Register ("getInstance", "(Landroid/content/Context;)Lcom/zenteza/warren/utility/NetworkProvider;", "")]
		public static unsafe NetworkProvider GetInstance (Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				// getInstance is a Java static method; the Context handle, or zero for null, is
				// its only argument.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getInstance.(Landroid/content/Context;)Lcom/zenteza/warren/utility/NetworkProvider;", __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which then
				// owns it and releases it.
				return Java.Lang.Object.GetObject<NetworkProvider> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// This keeps the Context alive until after the static call.
				GC.KeepAlive (p0);
			}
		}

		static Delegate GetOnNetworkChangedHandler ()
		{
			if (cb_onNetworkChanged == null)
				cb_onNetworkChanged = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_OnNetworkChanged));
			return cb_onNetworkChanged;
		}

		/// <summary>
		/// This is Java's entry into a managed override of OnNetworkChanged, with the peer looked
		/// up the same way as above.
		/// </summary>
		static void n_OnNetworkChanged (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<NetworkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNetworkChanged ();
		}

		[Register ("onNetworkChanged", "()V", "GetOnNetworkChangedHandler")]
		public virtual unsafe void OnNetworkChanged ()
		{
			// The call is a virtual void call with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("onNetworkChanged.()V", this, null);
		}

		static Delegate GetRemoveListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_Handler ()
		{
			if (cb_removeListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_ == null)
				cb_removeListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_RemoveListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_));
			return cb_removeListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_;
		}

		static void n_RemoveListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// This mirrors the add callback: both handles are borrowed and turned into managed
			// peers before RemoveListener runs.
			var __this = Java.Lang.Object.GetObject<NetworkProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var listener = Java.Lang.Object.GetObject<INetworkListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RemoveListener (listener);
		}

		[Register ("removeListener", "(Lcom/zenteza/warren/utility/NetworkProvider$NetworkListener;)V", "GetRemoveListener_Lcom_zenteza_warren_utility_NetworkProvider_NetworkListener_Handler")]
		public virtual unsafe void RemoveListener (INetworkListener p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Null is again sent as a zero handle.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("removeListener.(Lcom/zenteza/warren/utility/NetworkProvider$NetworkListener;)V", this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// The implementor is created with this provider as its sender, so events raised through it
		/// name this provider.
		/// </summary>
		INetworkListenerImplementor __CreateINetworkListenerImplementor ()
		{
			return new INetworkListenerImplementor (this);
		}

		// Interface

		[Register ("com/zenteza/warren/utility/NetworkProvider$NetworkListener", "", "Com.Zenteza.Warren.Utility.NetworkProvider/INetworkListenerInvoker")]
		public interface INetworkListener : IJavaObject, IDisposable, IJavaPeerable
		{
			/// <summary>
			/// The handler for onChanged is looked up on INetworkListenerInvoker, so a managed
			/// implementation is called from Java through n_OnChanged_I.
			/// </summary>
			[Register ("onChanged", "(I)V", "GetOnChanged_IHandler:Com.Zenteza.Warren.Utility.NetworkProvider/INetworkListenerInvoker, Draronor.Advertising.Zenteza.Binding")]
			void OnChanged (int p0);
		}

		[Register ("com/zenteza/warren/utility/NetworkProvider$NetworkListener", DoNotGenerateAcw = true)]
		internal class INetworkListenerInvoker : Java.Lang.Object, INetworkListener
		{
			/// <summary>
			/// This table is keyed to the listener interface's Java name. Validate uses it to check
			/// that wrapped objects implement that interface.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/utility/NetworkProvider$NetworkListener", typeof (INetworkListenerInvoker));

			/// <summary>
			/// cb_onChanged_I is static because the callback is the same for every instance.
			/// id_onChanged_I and class_ref are per instance, because they come from the concrete
			/// Java class of each wrapped object.
			/// </summary>
			static Delegate cb_onChanged_I;
			IntPtr id_onChanged_I;
			IntPtr class_ref;

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			public override JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// This is the concrete class of the wrapped object, not the interface class.
				get { return class_ref; }
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			[System.ComponentModel.EditorBrowsable (System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			public static INetworkListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return Java.Lang.Object.GetObject<INetworkListener> (handle, transfer);
			}

			/// <summary>
			/// This runs before the base constructor stores the handle. An object that does not
			/// implement the listener interface is rejected with an InvalidCastException naming its
			/// actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.zenteza.warren.utility.NetworkProvider.NetworkListener"));
				return handle;
			}

			/// <summary>
			/// The global class reference is deleted once and then zeroed, so a repeated Dispose
			/// skips the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (class_ref);
				class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public INetworkListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is only valid within the current
				// JNI frame. It is promoted to a global reference so it survives across later
				// calls, and the local copy is freed at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate GetOnChanged_IHandler ()
			{
				if (cb_onChanged_I == null)
					cb_onChanged_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_OnChanged_I));
				return cb_onChanged_I;
			}

			static void n_OnChanged_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				var __this = Java.Lang.Object.GetObject<INetworkListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnChanged (p0);
			}

			public unsafe void OnChanged (int p0)
			{
				// The method ID is resolved against the object's own class on the first call, then
				// reused.
				if (id_onChanged_I == IntPtr.Zero)
					id_onChanged_I = JNIEnv.GetMethodID (class_ref, "onChanged", "(I)V");
				JValue* __args = stackalloc JValue [1];
				// The int is passed as a single JValue, matching the "(I)V" signature.
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_onChanged_I, __args);
			}
		}

		/// <summary>
		/// This carries the int from onChanged to managed event handlers.
		/// </summary>
		public class NetworkEventArgs : EventArgs
		{
			int p0;

			public NetworkEventArgs (int p0)
			{
				// The int is stored as received; P0 returns it unchanged.
				this.p0 = p0;
			}

			public int P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// This registers a Java class under this name, so Java can call onChanged on an instance
		/// that forwards to managed code.
		/// </summary>
		[Register ("mono/com/zenteza/warren/utility/NetworkProvider_NetworkListenerImplementor")]
		internal sealed class INetworkListenerImplementor : Java.Lang.Object, INetworkListener
		{
			/// <summary>
			/// This is the object passed as sender on every raised event.
			/// </summary>
			object sender;

			/// <summary>
			/// Handler is a public multicast delegate field. A null value means nothing is
			/// subscribed.
			/// </summary>
			public EventHandler<NetworkEventArgs> Handler;

			public INetworkListenerImplementor (object sender)
				: base (JNIEnv.StartCreateInstance ("mono/com/zenteza/warren/utility/NetworkProvider_NetworkListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
			{
				// StartCreateInstance allocated the Java object and handed its local reference to
				// the base. FinishCreateInstance then runs the Java no-argument constructor once
				// the managed peer is bound.
				JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void OnChanged (int p0)
			{
				// Copying Handler to a local first means that removing the last subscriber between
				// the null check and the call cannot make the call throw.
				var handler = Handler;
				if (handler != null)
					handler (sender, new NetworkEventArgs (p0));
			}

			internal static bool __IsEmpty (INetworkListenerImplementor value)
			{
				// This reports whether no handler remains.
				return value.Handler == null;
			}
		}
	}
}
