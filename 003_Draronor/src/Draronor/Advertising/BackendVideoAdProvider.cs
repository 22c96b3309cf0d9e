/*
 * Describes ad providers as the backend knows them: each record pairs a provider id string with a
 * platform and an ad kind. The four subclasses fix the kind, so callers pass only an id and a
 * platform. The list classes expose ready-made records as public static fields, grouped by ad kind
 * and then by platform, so code that builds an AdProvider can reuse one shared record per vendor.
 * AdZone compares these ids to decide whether two providers belong to the same vendor.
 */
namespace Draronor.Advertising
{
    public class BackendAdProvider
    {
        /// <summary>
        /// AdZone applies string equality to this id to treat providers as one vendor, so ids must
        /// match exactly, case included.
        /// </summary>
        public string ProviderId { get; private set; }
        public Platform Platform { get; private set; }
        /// <summary>
        /// Records the ad kind; the subclasses below are the usual way to set it.
        /// </summary>
        public ProviderType ProviderType { get; private set; }

        /// <summary>
        /// Values are set only here and the private setters keep them fixed afterwards; no argument
        /// is checked, so a null id or a mismatched platform is stored as given.
        /// </summary>
        public BackendAdProvider(ProviderType providerType, string backendProviderId, Platform platform)
        {
            ProviderType = providerType;
            ProviderId = backendProviderId;
            Platform = platform;
        }

        /// <summary>
        /// Being private, this constructor keeps code outside the class from creating a record
        /// without values.
        /// </summary>
        private BackendAdProvider() { }
    }

    /// <summary>
    /// The video, banner, interstitial and native subclasses differ only in the ProviderType they
    /// pass to the base constructor; the name becomes ProviderId.
    /// </summary>
    public class BackendVideoAdProvider : BackendAdProvider
    {
        public BackendVideoAdProvider(string name, Platform platform) : base(ProviderType.Video, name, platform) { }
    }

    public class BackendBannerAdProvider : BackendAdProvider
    {
        public BackendBannerAdProvider(string name, Platform platform) : base(ProviderType.Banner, name, platform) { }
    }

    public class BackendInterstitialAdProvider : BackendAdProvider
    {
        public BackendInterstitialAdProvider(string name, Platform platform) : base(ProviderType.Interstitial, name, platform) { }
    }

    public class BackendNativeAdProvider : BackendAdProvider
    {
        public BackendNativeAdProvider(string name, Platform platform) : base(ProviderType.Native, name, platform) { }
    }


    /// <summary>
    /// Each nested class groups one platform. Its _platform constant repeats the platform passed to
    /// every field in that class, but nothing ties the two together, so a new field must be given
    /// the matching platform by hand.
    /// </summary>
    public class BackendVideoAdProvidersList
    {
        public class UWP
        {
            public const Platform _platform = Platform.UWP;
            /// <summary>
            /// These fields are public, static and writable, so assigning one replaces the shared
            /// record for every later reader.
            /// </summary>
            public static BackendVideoAdProvider Microsoft = new BackendVideoAdProvider("Microsoft", Platform.UWP);
            public static BackendVideoAdProvider Lifestreet = new BackendVideoAdProvider("Lifestreet", Platform.UWP);
            public static BackendVideoAdProvider Zenteza = new BackendVideoAdProvider("Zenteza", Platform.UWP);
        }

        public class AndroidGoogle
        {
            public const Platform _platform = Platform.AndroidGooglePlay;
            /// <summary>
            /// An id that appears under several platforms gives a separate record per platform,
            /// each with its own Platform value.
            /// </summary>
            public static BackendVideoAdProvider Zenteza = new BackendVideoAdProvider("Zenteza", Platform.AndroidGooglePlay);
            public static BackendVideoAdProvider AppLovin = new BackendVideoAdProvider("AppLovin", Platform.AndroidGooglePlay);
            public static BackendVideoAdProvider Leadbolt = new BackendVideoAdProvider("Leadbolt", Platform.AndroidGooglePlay);
            public static BackendVideoAdProvider IronSource = new BackendVideoAdProvider("IronSource", Platform.AndroidGooglePlay);
            public static BackendVideoAdProvider Facebook = new BackendVideoAdProvider("Facebook", Platform.AndroidGooglePlay);
            public static BackendVideoAdProvider Amazon = new BackendVideoAdProvider("Amazon", Platform.AndroidGooglePlay);
            public static BackendVideoAdProvider Dummy = new BackendVideoAdProvider("Dummy", Platform.AndroidGooglePlay);
        }

        public class AndroidAmazonUnderground
        {
            public const Platform _platform = Platform.AndroidAmazonUnderground;
            public static BackendVideoAdProvider Zenteza = new BackendVideoAdProvider("Zenteza", Platform.AndroidAmazonUnderground);
            public static BackendVideoAdProvider IronSource = new BackendVideoAdProvider("IronSource", Platform.AndroidAmazonUnderground);
            public static BackendVideoAdProvider Facebook = new BackendVideoAdProvider("Facebook", Platform.AndroidAmazonUnderground);
            public static BackendVideoAdProvider Amazon = new BackendVideoAdProvider("Amazon", Platform.AndroidAmazonUnderground);
            public static BackendVideoAdProvider Nop = new BackendVideoAdProvider("Nop", Platform.AndroidAmazonUnderground);
        }
    }

    /// <summary>
    /// Banner records follow the same layout; each Android class lists one record and the UWP class
    /// lists nine.
    /// </summary>
    public class BackendBannerAdProvidersList
    {
        public class UWP
        {
            public const Platform _platform = Platform.UWP;
            public static BackendBannerAdProvider Dalmelor = new BackendBannerAdProvider("Dalmelor", Platform.UWP);
            public static BackendBannerAdProvider Microsoft = new BackendBannerAdProvider("Microsoft", Platform.UWP);
            public static BackendBannerAdProvider Lifestreet = new BackendBannerAdProvider("Lifestreet", Platform.UWP);
            public static BackendBannerAdProvider AdDeals = new BackendBannerAdProvider("AdDeals", Platform.UWP);
            public static BackendBannerAdProvider Matomy = new BackendBannerAdProvider("Matomy", Platform.UWP);
            public static BackendBannerAdProvider AppNexus = new BackendBannerAdProvider("AppNexus", Platform.UWP);
            public static BackendBannerAdProvider Velis = new BackendBannerAdProvider("Velis", Platform.UWP);
            public static BackendBannerAdProvider Playtika = new BackendBannerAdProvider("Playtika", Platform.UWP);
            public static BackendBannerAdProvider Zenteza = new BackendBannerAdProvider("Zenteza", Platform.UWP);
        }

        public class AndroidGooglePlay
        {
            public const Platform _platform = Platform.AndroidGooglePlay;
            public static BackendBannerAdProvider Dalmelor = new BackendBannerAdProvider("Dalmelor", Platform.AndroidGooglePlay);
        }

        public class AndroidAmazonUnderground
        {
            public const Platform _platform = Platform.AndroidAmazonUnderground;
            public static BackendBannerAdProvider Dalmelor = new BackendBannerAdProvider("Dalmelor", Platform.AndroidAmazonUnderground);
        }
    }

    /// <summary>
    /// Interstitial records are separate objects from the video records even where ids coincide,
    /// and the ProviderType on each tells the two kinds apart.
    /// </summary>
    public class BackendInterstitialAdProvidersList
    {
        public class UWP
        {
            public const Platform _platform = Platform.UWP;
            public static BackendInterstitialAdProvider Microsoft = new BackendInterstitialAdProvider("Microsoft", Platform.UWP);
            public static BackendInterstitialAdProvider Lifestreet = new BackendInterstitialAdProvider("Lifestreet", Platform.UWP);
            public static BackendInterstitialAdProvider AdDeals = new BackendInterstitialAdProvider("AdDeals", Platform.UWP);
        }

        public class AndroidGooglePlay
        {
            public const Platform _platform = Platform.AndroidGooglePlay;
            public static BackendInterstitialAdProvider AppLovin = new BackendInterstitialAdProvider("AppLovin", Platform.AndroidGooglePlay);
            public static BackendInterstitialAdProvider Amplifier = new BackendInterstitialAdProvider("Amplifier", Platform.AndroidGooglePlay);
            public static BackendInterstitialAdProvider IronSource = new BackendInterstitialAdProvider("IronSource", Platform.AndroidGooglePlay);
            public static BackendInterstitialAdProvider Facebook = new BackendInterstitialAdProvider("Facebook", Platform.AndroidGooglePlay);
            public static BackendInterstitialAdProvider Leadbolt = new BackendInterstitialAdProvider("Leadbolt", Platform.AndroidGooglePlay);
            public static BackendInterstitialAdProvider IqZone = new BackendInterstitialAdProvider("IqZone", Platform.AndroidGooglePlay);
            public static BackendInterstitialAdProvider Amazon = new BackendInterstitialAdProvider("Amazon", Platform.AndroidGooglePlay);
            public static BackendInterstitialAdProvider Zenteza = new BackendInterstitialAdProvider("Zenteza", Platform.AndroidGooglePlay);
            public static BackendInterstitialAdProvider Dummy = new BackendInterstitialAdProvider("Dummy", Platform.AndroidGooglePlay);
        }

        /// <summary>
        /// This list repeats the Google Play interstitial ids except the final one, each bound to
        /// its own platform.
        /// </summary>
        public class AndroidAmazonUnderground
        {
            public const Platform _platform = Platform.AndroidAmazonUnderground;
            public static BackendInterstitialAdProvider AppLovin = new BackendInterstitialAdProvider("AppLovin", Platform.AndroidAmazonUnderground);
            public static BackendInterstitialAdProvider Amplifier = new BackendInterstitialAdProvider("Amplifier", Platform.AndroidAmazonUnderground);
            public static BackendInterstitialAdProvider IronSource = new BackendInterstitialAdProvider("IronSource", Platform.AndroidAmazonUnderground);
            public static BackendInterstitialAdProvider Facebook = new BackendInterstitialAdProvider("Facebook", Platform.AndroidAmazonUnderground);
            public static BackendInterstitialAdProvider Leadbolt = new BackendInterstitialAdProvider("Leadbolt", Platform.AndroidAmazonUnderground);
            public static BackendInterstitialAdProvider IqZone = new BackendInterstitialAdProvider("IqZone", Platform.AndroidAmazonUnderground);
            public static BackendInterstitialAdProvider Amazon = new BackendInterstitialAdProvider("Amazon", Platform.AndroidAmazonUnderground);
            public static BackendInterstitialAdProvider Zenteza = new BackendInterstitialAdProvider("Zenteza", Platform.AndroidAmazonUnderground);
        }
    }
}
