/*
 * Binds the abstract Java Activity class com/zenteza/warren/AdActivity to C#. Calls from C# into
 * Java go through _members, which finds each JNI method by a "name.signature" id. Calls from Java
 * to canRotate come in through the delegate built by GetCanRotateHandler and reach the managed
 * CanRotate override. The Error and Next events share one listener implementor per instance and
 * install it through the static SetEventListener. Removing the last handler installs null instead.
 * AdActivityInvoker is a concrete subclass whose CanRotate calls the Java method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Zenteza.Warren {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdActivity']"
	[global::Android.Runtime.Register ("com/zenteza/warren/AdActivity", DoNotGenerateAcw=true)]
	public abstract partial class AdActivity : global::Android.App.Activity {


		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdActivity']/field[@name='PLACEMENT_EXTRA']"
		[Register ("PLACEMENT_EXTRA")]
		public const string PlacementExtra = (string) "placement";


		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdActivity']/field[@name='PRESENTER_STATE']"
		[Register ("PRESENTER_STATE")]
		public const string PresenterState = (string) "presenter_state";

		/// <summary>
		/// Returns the JNI class handle held by _members; `new` hides the class_ref inherited from
		/// Activity.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}



		/// <summary>
		/// Gives the base Java.Lang.Object machinery this type's member table, so its invocations
		/// resolve against com/zenteza/warren/AdActivity.
		/// </summary>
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
		/// Wraps an existing Java object; transfer decides whether this peer takes over the JNI
		/// reference or leaves it with the caller.
		/// </summary>
		protected AdActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached delegate for the canRotate native callback, created on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_canRotate;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on CanRotate names this method, which is how the callback for
		/// canRotate is located.
		/// </summary>
		static Delegate GetCanRotateHandler ()
		{
			if (cb_canRotate == null)
				cb_canRotate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_CanRotate);
			return cb_canRotate;
		}

		/// <summary>
		/// Java calls this for canRotate; DoNotTransfer leaves native__this owned by the caller
		/// while the managed peer is looked up.
		/// </summary>
		static bool n_CanRotate (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenteza.Warren.AdActivity __this = global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.AdActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.CanRotate ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdActivity']/constructor[@name='AdActivity' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AdActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor received IntPtr.Zero, so Handle is non-zero only if a Java
			// object already backs this peer; then no second one is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Passing this.GetType() lets a managed subclass have its own Java type
				// constructed. TransferLocalRef hands the new local reference to this peer, and
				// FinishCreateInstance completes the "()V" construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdActivity']/method[@name='getEventListener' and count(parameter)=0]"
		protected static unsafe global::Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener EventListener {
			[Register ("getEventListener", "()Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter$EventListener;", "")]
			get {
				// The id pairs the Java method name with its JNI signature; $ marks the nested
				// EventListener type.
				const string __id = "getEventListener.()Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter$EventListener;";
				try {

			// Static call with no arguments; the returned local reference is handed to the
			// wrapper, which is null when Java returns null.
			return global::Java.Lang.Object.GetObject<global::Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener> (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdActivity']/method[@name='setEventListener' and count(parameter)=1 and parameter[1][@type='com.zenteza.warren.ui.contract.AdContract.AdvertisementPresenter.EventListener']]"
		[Register ("setEventListener", "(Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter$EventListener;)V", "")]
		public static unsafe void SetEventListener (global::Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener? p0)
		{
			// Id of the static one-argument setter; it returns void ("V").
			const string __id = "setEventListener.(Lcom/zenteza/warren/ui/contract/AdContract$AdvertisementPresenter$EventListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is sent as a JNI null reference; otherwise the listener's
				// existing Java handle is passed.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				// Keeps p0, and so its JNI handle, alive until the Java call has returned.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdActivity']/method[@name='canRotate' and count(parameter)=0]"
		[Register ("canRotate", "()Z", "GetCanRotateHandler")]
		protected abstract bool CanRotate ();

		/// <summary>
		/// One member table per managed type, shared by every instance; it caches method lookups
		/// for the named Java class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/AdActivity", typeof (AdActivity));
		/// <summary>
		/// Weakly holds the one implementor that both Error and Next add handlers to, so adding
		/// either event reuses it while it is alive.
		/// </summary>
		WeakReference? weak_implementor_SetEventListener;

		public event EventHandler<Com.Zenteza.Warren.UI.Contract.ErrorEventArgs> Error {
			add {
				// Reuses the implementor from the weak reference if it is still alive. Otherwise
				// it creates one and installs it with SetEventListener. Then it appends value to
				// OnErrorHandler.
				global::Java.Interop.EventHelper.AddEventHandler<Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener, Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerImplementor>(
						ref weak_implementor_SetEventListener,
						__CreateIAdContractAdvertisementPresenterEventListenerImplementor,
						SetEventListener,
						__h => __h.OnErrorHandler += value);
			}
			remove {
				// Detaches value; once __IsEmpty reports no handlers remain on the implementor,
				// the listener is cleared with SetEventListener (null).
				global::Java.Interop.EventHelper.RemoveEventHandler<Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener, Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerImplementor>(
						ref weak_implementor_SetEventListener,
						Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerImplementor.__IsEmpty,
						__v => SetEventListener (null),
						__h => __h.OnErrorHandler -= value);
			}
		}

		public event EventHandler<Com.Zenteza.Warren.UI.Contract.NextEventArgs> Next {
			add {
				// Same shared implementor as Error, so adding Next after Error adds a handler
				// without installing a second listener.
				global::Java.Interop.EventHelper.AddEventHandler<Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener, Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerImplementor>(
						ref weak_implementor_SetEventListener,
						__CreateIAdContractAdvertisementPresenterEventListenerImplementor,
						SetEventListener,
						__h => __h.OnNextHandler += value);
			}
			remove {
				// Mirrors Error's removal: the listener is cleared only when neither Error nor
				// Next handlers remain.
				global::Java.Interop.EventHelper.RemoveEventHandler<Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListener, Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerImplementor>(
						ref weak_implementor_SetEventListener,
						Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerImplementor.__IsEmpty,
						__v => SetEventListener (null),
						__h => __h.OnNextHandler -= value);
			}
		}

		/// <summary>
		/// Factory passed to AddEventHandler; the implementor receives this activity.
		/// </summary>
		Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerImplementor __CreateIAdContractAdvertisementPresenterEventListenerImplementor ()
		{
			return new Com.Zenteza.Warren.UI.Contract.IAdContractAdvertisementPresenterEventListenerImplementor (this);
		}
	}

	[global::Android.Runtime.Register ("com/zenteza/warren/AdActivity", DoNotGenerateAcw=true)]
	internal partial class AdActivityInvoker : global::Com.Zenteza.Warren.AdActivity {

		/// <summary>
		/// Wraps a Java AdActivity instance, passing ownership handling through to AdActivity.
		/// </summary>
		public AdActivityInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Keyed on the same Java class as AdActivity but with AdActivityInvoker as the managed
		/// type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenteza/warren/AdActivity", typeof (AdActivityInvoker));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenteza.warren']/class[@name='AdActivity']/method[@name='canRotate' and count(parameter)=0]"
		[Register ("canRotate", "()Z", "GetCanRotateHandler")]
		protected override unsafe bool CanRotate ()
		{
			const string __id = "canRotate.()Z";
			try {
				// Calls canRotate on the Java object through virtual dispatch, so its Java
				// implementation runs rather than managed code.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
			} finally {
			}
		}
	}
}
