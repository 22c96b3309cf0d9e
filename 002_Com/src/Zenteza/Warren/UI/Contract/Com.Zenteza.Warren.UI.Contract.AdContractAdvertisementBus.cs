/*
 * Exposes the string constants of the Java nested class AdContract$AdvertisementBus as C#
 * constants, each bound to its Java field name through Register. The internal constructor keeps
 * code outside this assembly from subclassing or creating it. The Consts subclass is marked
 * obsolete with error set to true, so any use of it fails to compile.
 */
using System;
using Android.Runtime;

namespace Com.Zenteza.Warren.UI.Contract {
	[global::Android.Runtime.RegisterAttribute ("com/zenteza/warren/ui/contract/AdContract$AdvertisementBus", DoNotGenerateAcw=true)]
	public abstract class AdContractAdvertisementBus : global::Java.Lang.Object {

		/// <summary>
		/// Each Register name is the Java field name; the C# constant holds the same literal value,
		/// so no Java lookup happens at run time.
		/// </summary>
		[Register ("ACTION")]
		public const string Action = (string) "AdvertisementBus";

		[Register ("COMMAND")]
		public const string Command = (string) "command";

		[Register ("PLACEMENT")]
		public const string Placement = (string) "placement";

		[Register ("STOP_ALL")]
		public const string StopAll = (string) "stopAll";

		internal AdContractAdvertisementBus ()
		{
		}
	}

	/// <summary>
	/// Same Java type as above, so both managed classes map to one Java class.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/zenteza/warren/ui/contract/AdContract$AdvertisementBus", DoNotGenerateAcw=true)]
	[global::System.ObsoleteAttribute ("Use the 'AdContractAdvertisementBus' type. This type will be removed in a future release.", true)]
	public abstract class AdContractAdvertisementBusConsts : AdContractAdvertisementBus {
		private AdContractAdvertisementBusConsts () : base ()
		{
		}
	}
}
