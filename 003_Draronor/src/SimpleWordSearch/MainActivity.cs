/*
 * Hosts the word-search game as the launcher activity and starts its supporting services. OnCreate
 * stores the instance in the static Current, runs the base setup and starts analytics. The
 * Initialize override then sets up install attribution, game services, ad providers for each ad
 * zone and the remove-ads purchase, in that order. OnResume and OnPause keep a flag that the
 * static Visible property reads.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Draronor.Advertising;

namespace SimpleWordSearch
{
    /// <summary>
    /// Declaring these configuration changes stops Android from recreating the activity on
    /// rotation, resize, locale or keyboard changes, so the running game is not torn down.
    /// SingleTask keeps a single instance of the activity in its task.
    /// </summary>
    [Activity(Label = "Word Search",
        MainLauncher = true,
        Icon = "@drawable/icon",
        Theme = "@style/Theme.NoTitleBar",
        AlwaysRetainTaskState = true,
        ResizeableActivity = false,
        LaunchMode = LaunchMode.SingleTask,
        ScreenOrientation = ScreenOrientation.FullUser,
        ConfigurationChanges = ConfigChanges.Locale | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden |
                               ConfigChanges.Orientation | ConfigChanges.ScreenLayout | ConfigChanges.ScreenSize |
                               ConfigChanges.LayoutDirection)]
    public class MainActivity : Draronor.DraronorActivity<WordSearch.SimpleWordSearchGame>
    {
        private const string XamarinVersion = "4.7.10.22";

        private const string AmazonAdSdkAppkey = "YOUR_AMAZON_ADS_APP_KEY";

        private const string ZentezaAdSdkAppKey = "YOUR_ZENTEZA_APP_ID";

        private const string Zenteza_InterstitialAdUnit_GameOver = "YOUR_ZENTEZA_INTERSTITIAL_PLACEMENT_ID";

        private const string Zenteza_Video_DailyPuzzle = "YOUR_ZENTEZA_DAILY_PUZZLE_VIDEO_PLACEMENT_ID";

        private const string Zenteza_Video_WordHint = "YOUR_ZENTEZA_WORD_HINT_VIDEO_PLACEMENT_ID";

        private const string ANALYTICS_RELEASE_ID = "YOUR_ANALYTICS_RELEASE_ID";

        private const string ANALYTICS_DEBUG_AND_STAGING_ID = "YOUR_ANALYTICS_DEBUG_AND_STAGING_ID";

        /// <summary>
        /// This value is passed to analytics initialization as its sampling percentage, so 100
        /// leaves nothing out.
        /// </summary>
        private const int ANALYTICS_SAMPLING_PERCENT = 100;

        private const string AdjustSDKAppKey = "YOUR_ADJUST_APP_TOKEN";

        /// <summary>
        /// This flag is true from OnResume until the next OnPause.
        /// </summary>
        private bool _visible;

        public static MainActivity Current { get; private set; }

        /// <summary>
        /// Visible is false before any instance exists; after that it reports whether the last
        /// created instance is currently resumed.
        /// </summary>
        public static bool Visible
        {
            get
            {
                return Current != null && Current._visible;
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            EnableStrictModeInDebug();
            // Current is assigned before base.OnCreate, so code that runs during the base setup
            // can already reach this instance.
            Current = this;
            base.OnCreate(bundle);
            InitAnalytics();
        }

        private void InitAnalytics()
        {
            Draronor.DraronorAnalyticsAndroid.Initialize<WordSearch.SimpleWordSearchGame>(this, ANALYTICS_SAMPLING_PERCENT);
        }

        protected override void Initialize()
        {
            AdjustSDKAndroidImplementation.Init<WordSearch.SimpleWordSearchGame>(this, AdjustSDKAppKey);

            Draronor.AndroidGameServices gameServices = new Draronor.AndroidGameServices(this);
            // The game services object is both a lifecycle listener of this activity and the
            // registered implementation of the shared helper; the helper's Initialize runs only
            // after the ad setup below.
            RegisterLifecycleListener(gameServices);
            Draronor.GameServicesHelper.Instance.RegisterGameServices(gameServices);

            bool enableAmazonLogging = false;
            Draronor.Advertising.AmazonAndroid.AmazonAdsAndroidClient amazonClient =
                new Draronor.Advertising.AmazonAndroid.AmazonAdsAndroidClient(AmazonAdSdkAppkey, enableAmazonLogging);
            Draronor.Advertising.Zenteza.ZentezaClient zentezaClient =
                new Draronor.Advertising.Zenteza.ZentezaClient(this.ApplicationContext, ZentezaAdSdkAppKey);

            // Each zone receives one provider from each ad client. For GameOver interstitials the
            // mediation provider is registered first, while for both video zones it is registered
            // second.
            AdManager.Instance.RegisterInterstitialAdProvider(InterstitialAdZone.GameOver, amazonClient.CreateInterstitialAdProvider_GooglePlayMediationProvider());
            AdManager.Instance.RegisterInterstitialAdProvider(InterstitialAdZone.GameOver, zentezaClient.CreateInterstitialAdProvider(Zenteza_InterstitialAdUnit_GameOver));

            AdManager.Instance.RegisterVideoAdProvider(VideoAdZone.DailyPuzzle, zentezaClient.CreateVideoAdProvider(Zenteza_Video_DailyPuzzle));
            AdManager.Instance.RegisterVideoAdProvider(VideoAdZone.DailyPuzzle, amazonClient.CreateVideoAdProvider_GooglePlayMediationProvider());

            AdManager.Instance.RegisterVideoAdProvider(VideoAdZone.WordHint, zentezaClient.CreateVideoAdProvider(Zenteza_Video_WordHint));
            AdManager.Instance.RegisterVideoAdProvider(VideoAdZone.WordHint, amazonClient.CreateVideoAdProvider_GooglePlayMediationProvider());

            // This runs only after every zone above has its providers registered.
            AdManager.Instance.InitializeAdProvidersAfterRegisteringAdZones();

            Draronor.GameServicesHelper.Instance.Initialize();

            InitBillingSubsystem();
        }

        protected override void OnResume()
        {
            // The flag is set before base.OnResume, so Visible already reads true while the base
            // class handles the resume.
            this._visible = true;
            base.OnResume();
        }

        protected override void OnPause()
        {
            // The flag is cleared before base.OnPause, so Visible is already false while the base
            // class handles the pause.
            this._visible = false;
            base.OnPause();
        }

        private void InitBillingSubsystem()
        {
            Draronor.Billing.AndroidV2.AndroidBillingSubsystemV2 billingSubsystem =
                new Draronor.Billing.AndroidV2.AndroidBillingSubsystemV2(this);

            // The same id serves both as the product's own id and as the key it is registered
            // under.
            string removeAdsProductId = "remove_ads";
            billingSubsystem.RegisterProduct(
                new RemoveAdsProduct(this, removeAdsProductId, Draronor.Billing.Product.Type.Durable),
                removeAdsProductId);

            // Like game services, the billing subsystem is attached to this activity's lifecycle
            // before it is handed to the shared purchase manager.
            RegisterLifecycleListener(billingSubsystem);
            Draronor.Billing.PurchaseManager.Instance.RegisterBillingSubsystem(billingSubsystem);
        }

        public MainActivity()
        {
        }
    }
}
