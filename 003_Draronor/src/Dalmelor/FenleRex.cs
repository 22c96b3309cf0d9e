/*
 * Starts an ad-server session on a worker thread and parses its line-based reply into a session
 * id, a banner refresh time, mediation settings and A/B test data. It then serves banner ad
 * requests against that session. Initialize stores the game callbacks and flags;
 * InitDalmelorThreadAsyncOnWorkerThread then loads the disk cache, builds the device state and calls
 * SendSessionStartAsync, and OnAppActivated repeats the session start every 12 hours. Ad requests
 * made before the session is known wait in adRequestQueue under adRequestLock, and the session
 * reply either replays them or fails them. Session, mediation and A/B notifications for the game
 * are queued in _gameThreadCallbacks under _lockForUpdateFunction and run only when the game calls
 * Update. Initialize needs the helper-class flag set first, and SetupDalmelorParamsForGame must also
 * be called, as AssertThatDalmelorWasFullySetup checks.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Threading.Tasks;

namespace Dalmelor
{
    using Advertisement;
    using Advertisement.IO;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Text.Method;
    using global::Android.Util;
    using global::Android.Widget;
    using Android.Provider;
    using Android.Net;
    using Dalmelor.Mediation;
    using System.Threading.Tasks;
    using Newtonsoft.Json;
    using System.Globalization;
    using System.Text;
    using Android.Content.PM;
    
    /// <summary>
    /// All library state lives in static fields, so one session is shared by the whole process. A
    /// second Initialize call only starts new background work when the app key differs from the
    /// stored one.
    /// </summary>
    public static class FenleRex
    {
        public delegate void OnNewSessionStarted();
        /// <summary>
        /// The delegates below are run from Update on the game thread, never from the worker thread
        /// that parsed the data.
        /// </summary>
        public delegate void OnAdMediationLoaded(AdMediationConfig mediationConfig);
        public delegate void OnAbTestDataLoaded(global::FenleRex.TestOption abTestData);

        /// <summary>
        /// Stored in sessionError whenever the session start throws. It replaces any server error
        /// text read before the exception.
        /// </summary>
        static readonly string GENERAL_SESSION_ERROR = "General unspecified session error. Check internet connection";

        /// <summary>
        /// SetServerURLs fills these from one of the two nested URL sets. They stay null until
        /// Initialize runs, so every request builder needs Initialize to have been called first.
        /// </summary>
        internal static string SESSION_URL;
        internal static string ADREQ_URL;
        internal static string PROMO_REQUEST_URL;
        internal static string PROMO_LOG_URL;
        internal static string POPUP_REQUEST_URL;
        internal static string POPUP_LOG_URL;
        internal static string PUSH_TOKEN_REGISTER_URL;
        internal static string PUSH_LOG_URL;
        internal static string MEDIATION_LOG_URL_V1;

        private const int STARTUP_DELAY_MS = 15;

        /// <summary>
        /// When false, RequestAd drops requests without calling the receiver.
        /// </summary>
        public static bool LoadBannerAds { get; private set; }
        public static bool LoadCrossPromoAds { get; private set; }
        public static bool LoadPopupAds { get; private set; }
        internal static bool DoesGameSupportPortraitMode { get; private set; }
        internal static bool DoesGameSupportLandscapeMode { get; private set; }

        /// <summary>
        /// Set only after all Initialize checks pass. RequestAd, DoRequestAdAsync and the worker
        /// throw on false only in debug mode; in release they continue.
        /// </summary>
        internal static bool WasInitialized { get; private set; }

        private static OnNewSessionStarted _onNewSessionStarted;
        private static OnAdMediationLoaded _onAdMediationLoadedGameThreadCallback;
        private static OnAbTestDataLoaded _onAbTestDataLoadedGameThreadCallback;
        /// <summary>
        /// Work queued by background code for the game thread. It is only touched under
        /// _lockForUpdateFunction, and Update drains it in insertion order.
        /// </summary>
        private static List<Action> _gameThreadCallbacks = new List<Action>();
        /// <summary>
        /// Guards _gameThreadCallbacks and the cache fields written in
        /// DalmelorCommonCache.OnNewSessionStartedSuccessfully. C# locks are re-entrant, so code
        /// already holding it can call the Notify helpers, which take it again.
        /// </summary>
        private static object _lockForUpdateFunction = new object();

        private class URLsProductionServer
        {
            /// <summary>
            /// The ADSERVICE_URL setting when it is set.
            /// </summary>
            private static readonly string HOST = Environment.GetEnvironmentVariable("ADSERVICE_URL") ?? "https://data.adservice.example";

            public static readonly string SESSION_URL = HOST + "/session";
            public static readonly string ADREQ_URL = HOST + "/adrequest";
            public static readonly string PROMO_REQUEST_URL = HOST + "/promo";
            public static readonly string PROMO_LOG_URL = HOST + "/promolog";
            public static readonly string POPUP_REQUEST_URL = HOST + "/popup";
            public static readonly string POPUP_LOG_URL = HOST + "/popuplog";
            public static readonly string PUSH_TOKEN_REGISTER_URL = HOST + "/push/register";
            public static readonly string PUSH_LOG_URL = HOST + "/push/log";

            public static readonly string MEDIATION_LOG_URL_V1 = HOST + "/mediation/v1/log";
        }

        /// <summary>
        /// Every entry must stay plain http, because SetServerURLs throws in debug mode if any of
        /// them starts with https.
        /// </summary>
        private class URLsTestServer
        {
            public const string SESSION_URL = "http://test.adservice.example/session";
            public const string ADREQ_URL = "http://test.adservice.example/adrequest";
            public const string PROMO_REQUEST_URL = "http://test.adservice.example/promo";
            public const string PROMO_LOG_URL = "http://test.adservice.example/promolog";
            public const string POPUP_REQUEST_URL = "http://test.adservice.example/popup";
            public const string POPUP_LOG_URL = "http://test.adservice.example/popuplog";
            public const string PUSH_TOKEN_REGISTER_URL = "http://test.adservice.example/push/register";
            public const string PUSH_LOG_URL = "http://test.adservice.example/push/log";

            public const string MEDIATION_LOG_URL_V1 = "http://test.adservice.example/mediation/v1/log";
        }
        
        /// <summary>
        /// Banner refresh value used until a session reply carries an accepted refresh line.
        /// Initialize resets RefreshTime to it whenever the app key changes.
        /// </summary>
        private const int BANNER_AD_REQUEST_DEFAULT_REFRESH_TIME = 31;

        /// <summary>
        /// The session reply and failure paths only touch the ad queue while mode has this
        /// Advertising value, and nothing in the class assigns a different value.
        /// </summary>
        private static ElbeRexMode mode = ElbeRexMode.Advertising;
        /// <summary>
        /// Loaded from disk by the worker before the first session start. It is null until then,
        /// which is why the getters and callback helpers check it.
        /// </summary>
        internal static DalmelorCommonCache _commonCache = null;
        /// <summary>
        /// Shared generator for the nonce query parameter, a value from 0 to 999999 appended to
        /// every request URL so each URL varies.
        /// </summary>
        private static Random rand = new Random();

        /// <summary>
        /// Holds the most recent session start request; each session start overwrites it.
        /// </summary>
        private static HttpWebRequest sessionReq;
        private static string sessionError = null;
        /// <summary>
        /// 0 means no session reply yet, so requests are queued. -1 means the last session start
        /// failed or its reply held no session line, so requests fail at once. Any other value is a
        /// live session. Writes from the session code happen under adRequestLock.
        /// </summary>
        public static long sessionId = UNKNOWN_SESSION;

        private static object adRequestLock = new object();
        /// <summary>
        /// Holds requests made while sessionId is 0. The session code swaps in a new list under
        /// adRequestLock and then processes the old list after releasing the lock.
        /// </summary>
        private static List<AdRequestQueueObject> adRequestQueue = new List<AdRequestQueueObject>();
        /// <summary>
        /// Set by Initialize only when the app key changes. When it is not null it is appended to
        /// the session URL without URL encoding.
        /// </summary>
        private static string abTestId;

        /// <summary>
        /// Replaced on every Initialize. Before the first one it is null, and IsDebugModeEnabled
        /// then reads false.
        /// </summary>
        internal static DebugMode _debugMode = null;
        
        /// <summary>
        /// Must be true before Initialize is called. Otherwise Initialize throws after the URLs and
        /// debug mode have already been set.
        /// </summary>
        internal static bool WasInitializedUsingInitializedHelperClass = false;

        public static bool IsDebugModeEnabled
        {
            get
            {
                if(_debugMode == null)
                {
                    return false;
                } else
                {
                    return _debugMode.IsDebugModeEnabled;
                }
            }
        }

        internal static bool IsErrorReportingToServerEnabled = false;
        /// <summary>
        /// Starts as the default state (reporting off, rethrow on); EnableLoggingExceptionsToServer
        /// turns reporting on or off.
        /// </summary>
        internal static DalmelorErrorReportingState ErrorReportingState = CreateDefaultErrorReportingState();

        /// <summary>
        /// DoRequestAdAsync sets its ActiveError when an ad reply contains an error line, and
        /// GetIsBackendConnectionOK reads it.
        /// </summary>
        private static DalmelorConnectionState ConnectionState = new DalmelorConnectionState();

        /// <summary>
        /// Built by SetupState on the worker thread. SendSessionStartAsync reads the user id,
        /// platform, app version and region from it.
        /// </summary>
        internal static DalmelorState stateData { get; private set; }
        internal static string applicationKey { get; private set; }

        /// <summary>
        /// Used as the context for toasts in ShowPlatformPopupMessage.
        /// </summary>
        internal static Activity AppActivity { get; private set; }
        private const int SESSION_RESTART_IN_HOURS = 12;    //restart the session every 12 hours
        private const long UNKNOWN_SESSION = 0;
        private const long INVALID_SESSION = -1;
        /// <summary>
        /// Becomes true when a session start attempt ends, whether it succeeded or failed. It
        /// signals that sessionId is settled, not that it is valid.
        /// </summary>
        public static bool IsSessionReady { get; private set; }
        /// <summary>
        /// True for any session id except 0 and -1.
        /// </summary>
        public static bool IsValidSessionId
        {
            get
            {
                return sessionId != INVALID_SESSION && sessionId != UNKNOWN_SESSION;
            }
        }
        /// <summary>
        /// Changed only by a session reply whose refresh value lies between 30 and 1200 inclusive.
        /// </summary>
        public static int RefreshTime { get; private set; }
        /// <summary>
        /// Set from the donrecreatebannercontrols reply line. Any integer above 0 makes it true; 0
        /// or unparsable text makes it false. It keeps its last value if a later reply omits the
        /// line.
        /// </summary>
        public static bool bDontDestroyBannercontrols { get; private set; } = false;

        /// <summary>
        /// Set from the mediationlog reply line with the same rule: a value above 0 is true, and 0
        /// or non-numeric text is false.
        /// </summary>
        public static bool bLogBannerAdImpressions { get; private set; } = false;

        private static bool _wasSetupFunctionCalled = false;
        private static bool _wasActivatedCalled = false;

        /// <summary>
        /// Only the Banner type has a capability list. Requests for any other type are sent without
        /// a cap parameter.
        /// </summary>
        private static readonly Dictionary<DalmelorAdType, List<Capability>> BANNER_AD_CAPABILITIES =
            new Dictionary<DalmelorAdType, List<Capability>> {
                { DalmelorAdType.Banner, Capability.GetComputedBannerAdCapabilities() }
        };

        /// <summary>
        /// Checks the required call order: Initialize must have set WasInitialized, and
        /// SetupDalmelorParamsForGame must have run. Initialize is checked first, so a caller who
        /// skipped both sees the not-initialized exception.
        /// </summary>
        public static void AssertThatDalmelorWasFullySetup()
        {
            if(!WasInitialized)
            {
                throw new DalmelorNotInitializedException("Dalmelor is not initialized, FenleRex.Initialize not called");
            }

            if (!_wasSetupFunctionCalled)
            {
                throw new DalmelorSetupNotCalledException("FenleRex: you did not call FenleRex.SetupDalmelorParamsForGame in the game constructor!");
            }
        }

        public static void AssertThatOnActivatedWasCalled()
        {
        }

        /// <summary>
        /// Copies either the test or the production URL set into the static fields. Initialize
        /// creates its new DebugMode after this call, so IsDebugModeEnabled here reflects an
        /// earlier Initialize, and it reads false on the first one.
        /// </summary>
        private static void SetServerURLs(bool useTestServer)
        {
            if(IsDebugModeEnabled)
            {
                //verify that there is no typo for the test server
                if (URLsTestServer.SESSION_URL.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
                if (URLsTestServer.ADREQ_URL.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
                if (URLsTestServer.PROMO_REQUEST_URL.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
                if (URLsTestServer.PROMO_LOG_URL.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
                if (URLsTestServer.POPUP_REQUEST_URL.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
                if (URLsTestServer.POPUP_LOG_URL.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
                if (URLsTestServer.PUSH_TOKEN_REGISTER_URL.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
                if (URLsTestServer.PUSH_LOG_URL.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
                if (URLsTestServer.MEDIATION_LOG_URL_V1.StartsWith("https"))
                {
                    throw new Exception("test server url must not use https but just http!");
                }
            }
            // Every field takes the same side of the choice, so all requests go to a single
            // server.
            SESSION_URL = useTestServer ? URLsTestServer.SESSION_URL : URLsProductionServer.SESSION_URL;
            ADREQ_URL = useTestServer ? URLsTestServer.ADREQ_URL : URLsProductionServer.ADREQ_URL;
            PROMO_REQUEST_URL = useTestServer ? URLsTestServer.PROMO_REQUEST_URL : URLsProductionServer.PROMO_REQUEST_URL;
            PROMO_LOG_URL = useTestServer ? URLsTestServer.PROMO_LOG_URL : URLsProductionServer.PROMO_LOG_URL;
            POPUP_REQUEST_URL = useTestServer ? URLsTestServer.POPUP_REQUEST_URL : URLsProductionServer.POPUP_REQUEST_URL;
            POPUP_LOG_URL = useTestServer ? URLsTestServer.POPUP_LOG_URL : URLsProductionServer.POPUP_LOG_URL;
            PUSH_TOKEN_REGISTER_URL = useTestServer ? URLsTestServer.PUSH_TOKEN_REGISTER_URL : URLsProductionServer.PUSH_TOKEN_REGISTER_URL;
            PUSH_LOG_URL = useTestServer ? URLsTestServer.PUSH_LOG_URL : URLsProductionServer.PUSH_LOG_URL;

            MEDIATION_LOG_URL_V1 = useTestServer ? URLsTestServer.MEDIATION_LOG_URL_V1 : URLsProductionServer.MEDIATION_LOG_URL_V1;
        }

        /// <summary>
        /// The order inside matters. Callbacks and URLs are stored first, then the release-build,
        /// helper-class and platform checks can throw, then the flags and WasInitialized are set,
        /// and only then is the worker started.
        /// </summary>
        public static void Initialize(
            Activity mainAppActivity,
            bool isDebugBuild,
            PlatformType platform,
            bool loadBannerAds,
            bool loadCrossPromoAds,
            bool loadPopupAds,
            string applicationKey,
            bool appSupportsPortraitMode,
            bool appSupportsLandscapeMode,
            OnNewSessionStarted onNewSessionStarted,
            OnAdMediationLoaded onAdMediationLoadedGameThreadCallback,
            OnAbTestDataLoaded onAbTestDataLoadedGameThreadCallback,
            string abTestId = null,
            bool forceUseTestServer = false)
        {
            _onNewSessionStarted = onNewSessionStarted;
            _onAdMediationLoadedGameThreadCallback = onAdMediationLoadedGameThreadCallback;
            _onAbTestDataLoadedGameThreadCallback = onAbTestDataLoadedGameThreadCallback;

            // forceUseTestServer is passed straight through, so the URLs already point at the test
            // server before the release-build check below can reject it.
            SetServerURLs(forceUseTestServer);

            _debugMode = new DebugMode(isDebugBuild);
            // A release build that asks for the test server is rejected: isDebugBuild false with
            // forceUseTestServer true throws.
            if(!isDebugBuild && forceUseTestServer)
            {
                throw new DalmelorCannotUseTestServerWhenDebuggerIsNotAttachedOrInRelaseMode("FenleRex: you cannot have the test server enabled in release build");
            }

            if (!WasInitializedUsingInitializedHelperClass)
            {
                throw new System.Exception("Error: Dalmelor must be initialized using the DalmelorInitialized class from now on!");
            }

            string logString = "Dalmelor version: " + GetDalmelorBuildVersion() +
                ", Build type: " + GetBuildTypeString() +
                ", Dalmelor app key: " + applicationKey +
                ", platform: " + platform +
                ", is debug: " + isDebugBuild +
                ", is forceUseTestServer: " + forceUseTestServer +
                ", is loadBannerAds: " + loadBannerAds +
                ", is loadCrossPromoAds: " + loadCrossPromoAds +
                ", is loadPopupAds: " + loadPopupAds +
                ", session URL: " + SESSION_URL;
            
            DalmelorFileLogger.LogToConsoleAndFileAsync("dalmelor_core", logString, true);

            // Only the two Android platform values are accepted. Any other value throws before
            // AppActivity and the flags are stored, which leaves WasInitialized false.
            if (platform != PlatformType.AndroidAmazon && platform != PlatformType.AndroidGooglePlay)
            {
                throw new DalmelorWrongPlatformException("Wrong platform");
            }

            InitDebugChecks();

            AppActivity = mainAppActivity;

            DoesGameSupportPortraitMode = appSupportsPortraitMode;
            DoesGameSupportLandscapeMode = appSupportsLandscapeMode;

            LoadBannerAds = loadBannerAds;
            LoadCrossPromoAds = loadCrossPromoAds;
            LoadPopupAds = loadPopupAds;

            // Set before the worker starts, because the worker and the code it calls check
            // WasInitialized.
            WasInitialized = true;

            // Compares the stored key with the parameter of the same name. A repeated Initialize
            // with the same key starts no new session. The first call with a non-null key always
            // differs from the initial null, but a null key on the first call compares equal, so
            // no session starts.
            if (FenleRex.applicationKey != applicationKey)
            {
                FenleRex.applicationKey = applicationKey;
                mode = ElbeRexMode.Advertising;
                FenleRex.abTestId = abTestId;
                IsSessionReady = false;
                RefreshTime = BANNER_AD_REQUEST_DEFAULT_REFRESH_TIME;
                // The worker starts this session, so the next one is due in 12 hours, not at the
                // first Activated.
                _timeWhenToForceStartNewSession = GetNextTimeAtWhichToRestartSession();

                //it is critical that we don't block the calling thread which is the game thread, therefore we perform thing inside a worker thread

                Task.Run(async () => {
                    // The task is not awaited, so Initialize returns at once. Results reach the
                    // game only through Update or through the ad receivers.
                    await InitDalmelorThreadAsyncOnWorkerThread(platform);
                });
            }
        }

        /// <summary>
        /// Each action receives a library handler so the caller can attach it to its own event, for
        /// example h =&gt; game.Activated += h. Activation is what drives the periodic session
        /// restart.
        /// </summary>
        public static void SetupDalmelorParamsForGame(Action<EventHandler<EventArgs>> eventOnGameActivated, Action<EventHandler<EventArgs>> eventOnGameDeactivated)
        {
            _wasSetupFunctionCalled = true;
            eventOnGameActivated.Invoke(OnAppActivated);
            eventOnGameDeactivated.Invoke(OnAppDeactivated);
        }

        /// <summary>
        /// Entry point for the Android push service. It logs the call and passes the context and
        /// token on to DalmelorPushNotifications.
        /// </summary>
        public static void OnRegisterPushToken_AndroidService(Context context, string token)
        {
            LogPlatform("OnRegisterPushToken_AndroidService");

            DalmelorPushNotifications.OnRegisterPushToken_AndroidService(context, token);
        }

        /// <summary>
        /// Entry point for a push click. It logs the call and forwards the re-engagement id
        /// unchanged.
        /// </summary>
        public static void OnPushClickAction_AndroidService(Context context, string reEngagementId)
        {
            LogPlatform("OnPushClickAction_AndroidService");

            DalmelorPushNotifications.OnPushClickAction_AndroidService(context, reEngagementId);
        }

        /// <summary>
        /// Must be called from the game thread every frame; in debug mode, DebugMode expects a
        /// first call within 10 seconds. Queued callbacks run here in the order they were queued,
        /// and they run while _lockForUpdateFunction is held. A background thread trying to queue
        /// more work therefore waits until they finish.
        /// </summary>
        public static void Update(double deltaTimeInSeconds)
        {
            if (IsDebugModeEnabled)
            {
                _debugMode.MarkThatUpdateFunctionHasBeenCalled();
            }

            lock (_lockForUpdateFunction)
            {
                // Count is read on every pass. A callback that queues another one on this thread,
                // which the re-entrant lock allows, has it run in the same pass before Clear.
                for (int i = 0; i < _gameThreadCallbacks.Count; i++)
                {
                    _gameThreadCallbacks[i]();
                }
                _gameThreadCallbacks.Clear();

                // Push notification processing is ticked inside the same lock, using the frame's
                // delta time.
                DalmelorPushNotifications.Update(deltaTimeInSeconds);
            }
        }

        /// <summary>
        /// Turns server reporting on or off and sets the app name on the event logger. In debug
        /// mode it throws when no error reporting state has been assigned.
        /// </summary>
        public static void EnableLoggingExceptionsToServer(string appName, bool enable)
        {
            if (ErrorReportingState == null && IsDebugModeEnabled)
            {
                throw new System.Exception("bug, ErrorReportingState should not be null");
            }

            ErrorReportingState.IsReportingToServerEnabled = enable;
            Draronor.DalmelorDraronorEventLogger.SetAppNameAndVersion(appName);
        }

        /// <summary>
        /// Returns the error text from the last failing ad reply while one is stored. Otherwise it
        /// returns a connected or not-yet-connected message based on IsValidSessionId.
        /// </summary>
        public static string GetIsBackendConnectionOK()
        {
            return ConnectionState.GetConnectionState(sessionId);
        }

        /// <summary>
        /// Hands the printing routine to the scheduler the caller supplies, so the caller decides
        /// which thread runs it.
        /// </summary>
        public static void PrintConnectionState(Action<Action> printTask)
        {
            printTask.Invoke(PrintConnectionState_UIThread);
        }

        /// <summary>
        /// Writes the current connection state text to the Android verbose log.
        /// </summary>
        private static async void PrintConnectionState_UIThread()
        {
            string connectionState = GetIsBackendConnectionOK();
            Log.Verbose("LORVIVIO Dalmelor Connection", connectionState);
            await Task.Run(() => { });
        }

        /// <summary>
        /// Only queues the callback. The game sees the data when Update next runs, reading whatever
        /// the cache holds at that moment.
        /// </summary>
        private static void NotifyThatAdMediationIsReadyInCache()
        {
            lock (_lockForUpdateFunction)
            {
                _gameThreadCallbacks.Add(CallbackHelper_OnAdMediationLoaded);
            }
        }

        private static void NotifyThatAbTestDataIsReadyInCache()
        {
            lock (_lockForUpdateFunction)
            {
                _gameThreadCallbacks.Add(CallbackHelper_OnAbTestDataLoaded);
            }
        }

        /// <summary>
        /// This is queued only from OnNewSessionStartedSuccessfully, so it runs only after
        /// successful session starts.
        /// </summary>
        private static void CallbackHelper_OnSessionStarted()
        {
            if (_onNewSessionStarted != null)
            {
                _onNewSessionStarted();
            }
        }

        /// <summary>
        /// The game callback always receives a config: the cached one, or an empty new
        /// AdMediationConfig when there is no cache or no cached config.
        /// </summary>
        private static void CallbackHelper_OnAdMediationLoaded()
        {
            AdMediationConfig mediationConfig = null;

            if (_commonCache != null && _commonCache.AdMediationConfig != null)
            {
                mediationConfig = _commonCache.AdMediationConfig;
            }
            else
            {
                mediationConfig = new AdMediationConfig();
            }

            if (_onAdMediationLoadedGameThreadCallback != null)
            {
                _onAdMediationLoadedGameThreadCallback(mediationConfig);
            }
        }

        /// <summary>
        /// Unlike the mediation callback, this can pass null when no A/B test data was received or
        /// cached.
        /// </summary>
        private static void CallbackHelper_OnAbTestDataLoaded()
        {
            global::FenleRex.TestOption abTestData = null;

            if (_commonCache != null && _commonCache.AbTestData != null)
            {
                abTestData = _commonCache.AbTestData;
            }

            if (_onAbTestDataLoadedGameThreadCallback != null)
            {
                _onAbTestDataLoadedGameThreadCallback(abTestData);
            }
        }
        
        /// <summary>
        /// Requests are dropped when LoadBannerAds is false. Otherwise the session state chooses
        /// the path under adRequestLock. For example, a request made right after Initialize, while
        /// sessionId is still 0, waits in the queue until the session reply arrives.
        /// </summary>
        internal static void RequestAd(Action<AdData, bool> dataReceiver, DalmelorAdType type)
        {
            if(!WasInitialized && IsDebugModeEnabled)
            {
                throw new DalmelorNotInitializedException("dalmelor not initialized 1");
            }

            if (LoadBannerAds)
            {
                lock (adRequestLock)
                {
                    // A failed session answers at once with an error AdData. The false flag tells
                    // the receiver that no session restart is requested.
                    if (sessionId == INVALID_SESSION)
                    {
                        bool isRestartSessionNeeded = false;
                        dataReceiver(new AdData("Cannot connect to elberex"), isRestartSessionNeeded);
                    }
                    else if (sessionId == UNKNOWN_SESSION)
                    {
                        adRequestQueue.Add(new AdRequestQueueObject(dataReceiver, type));
                    }
                    else
                    {
                        // Starts the request without awaiting it. The result reaches dataReceiver
                        // through the AdData built inside DoRequestAdAsync.
                        DoRequestAdAsync(dataReceiver, type);
                    }
                }
            }
        }

        /// <summary>
        /// Marks activation and checks the 12-hour restart schedule, which may start a new session.
        /// </summary>
        private static void OnAppActivated(object sender, EventArgs args)
        {
            _wasActivatedCalled = true;

            CheckIfNewSessionShouldBeStarted();
        }

        private static void OnAppDeactivated(object sender, EventArgs args)
        {
        }


        /// <summary>
        /// Builds the ad request URL and reads the reply line by line into an AdData. Every path,
        /// including network and parse failures, ends in Finish or FinishAndFallback, so the
        /// receiver always gets an answer.
        /// </summary>
        static async Task DoRequestAdAsync(Action<AdData, bool> dataReceiver, DalmelorAdType type)
        {
            if (!WasInitialized && IsDebugModeEnabled)
            {
                throw new DalmelorNotInitializedException("dalmelor not initialized 2");
            }

            AdData adData = new AdData(dataReceiver);
            // The impression is reported before the request is sent, so a request that later fails
            // is still counted.
            DalmelorImpressionReporting.ReportImpression(new DalmelorImpressionReporting.ImpressionInfo(DalmelorImpressionReporting.Provider.ADREQUEST, true, false, false));//report adrequest impression to be uploaded
            try
            {
                // For sessionId 123 and a type whose value is 1, the URL becomes
                // ADREQ_URL?session=123&appkey=<encoded key>&type=1&cap=<list>&nonce=<0..999999>.
                // The cap part is added only for types in BANNER_AD_CAPABILITIES.
                var strBuilder = new System.Text.StringBuilder(ADREQ_URL);
                strBuilder.Append("?");
                strBuilder.Append("session=");
                strBuilder.Append(WebUtility.UrlEncode(sessionId.ToString(CultureInfo.InvariantCulture)));
                strBuilder.Append("&appkey=");
                strBuilder.Append(WebUtility.UrlEncode(applicationKey));
                strBuilder.Append("&type=");
                strBuilder.Append(((int)type).ToString(CultureInfo.InvariantCulture));

                if(BANNER_AD_CAPABILITIES.ContainsKey(type))
                {
                    strBuilder.Append("&cap=");
                    // string.Join uses each Capability's ToString, so the server receives that
                    // text, comma separated.
                    strBuilder.Append(string.Join(",", BANNER_AD_CAPABILITIES[type]));
                }
               
                strBuilder.Append("&nonce=");
                strBuilder.Append(rand.Next(1000000));

                HttpWebRequest req = WebRequest.Create(strBuilder.ToString()) as HttpWebRequest;
                // Adds the app key and library version headers shared by all requests.
                SetRequestHeaders(req.Headers);

                using (var resp = await req.GetResponseAsync())
                {
                    using (StreamReader stream = new StreamReader(resp.GetResponseStream()))
                    {
                        string responseErrorString = null;

                        string line = "";
                        while ((line = stream.ReadLine()) != null)
                        {
                            if (line.StartsWith("result:"))
                            {
                                string result = line.Substring(line.IndexOf(":") + 1);
                            }
                            else if (line.StartsWith("error:"))
                            {
                                responseErrorString = line.Substring(line.IndexOf(":") + 1);
                            }
                            else if (line.StartsWith("type:"))
                            {
                                // int.Parse throws on a non-numeric type. The general catch below
                                // then ends the request with a fallback.
                                adData.ResponseType = (ResponseType)int.Parse(line.Substring(line.IndexOf(":") + 1));
                            }
                            else if (line.StartsWith("url:"))
                            {
                                adData.ClickUrl = line.Substring(line.IndexOf(":") + 1);
                            }
                            else if (line.StartsWith("image:"))
                            {
                                adData.ImageUrl = line.Substring(line.IndexOf(":") + 1);
                            }
                            else if (line.StartsWith("marketid:"))
                            {
                                adData.MarketId = line.Substring(line.IndexOf(":") + 1);
                            }
                            else if (line.StartsWith("somapublisherid:"))
                            {
                                // TryParse leaves 0 in the field when the value is not an integer.
                                int.TryParse(line.Substring(line.IndexOf(":") + 1), out adData.SomaPublisherId);
                            }
                            else if (line.StartsWith("somaadspaceid:"))
                            {
                                int.TryParse(line.Substring(line.IndexOf(":") + 1), out adData.SomaAdSpaceId);
                            }
                            else if (line.StartsWith("velistag:"))
                            {
                                // Only this value is URL-decoded; the other text values are stored
                                // exactly as sent.
                                adData.VelisKey = WebUtility.UrlDecode(line.Substring(line.IndexOf(":") + 1));
                            }
                            else if (line.StartsWith("fallback:"))
                            {
                                adData.Fallback = Capability.ParseCapabilityString(line.Substring(line.IndexOf(":") + 1));
                            }
                        }

                        // An error line wins over every other field. Otherwise the two banner
                        // types need an image URL, and AdsHidden finishes without one. For
                        // example, type StandardWPBanner with no image line ends in the no-ad
                        // fallback.
                        if (responseErrorString != null)
                        {
                            // The stored error is what GetIsBackendConnectionOK reports for as
                            // long as it stays set.
                            ConnectionState.ActiveError = responseErrorString;
                            adData.FinishAndFallback(responseErrorString);
                        }
                        else if ((adData.ResponseType == ResponseType.StandardWPBanner) && adData.ImageUrl != null)
                        {
                            adData.Finish();
                        }
                        else if ((adData.ResponseType == ResponseType.FallbackToStandardWPBanner) && adData.ImageUrl != null)
                        {
                            adData.Finish();
                        }
                        else if ((adData.ResponseType == ResponseType.AdsHidden))
                        {
                            adData.Finish();
                        }
                        else
                        {
                            //no ad to serve
                            adData.FinishAndFallback("Reporting no ad!");
                        }
                    }
                }
            }
            catch (WebException e)
            {
                // GetResponseAsync raises WebException both for network failures and for
                // non-success HTTP status codes.
                adData.FinishAndFallback("WebException while requesting ad, check internet connection");
            }
            catch (Exception e)
            {
                adData.FinishAndFallback("Exception while requesting ad");
            }
        }

        /// <summary>
        /// Sent as the version parameter of the session request.
        /// </summary>
        static string GetOSVersionString()
        {
            return "win10uwp";
        }

        /// <summary>
        /// Called from the worker after SetupState, and again from OnAppActivated on the restart
        /// schedule. On success it publishes the session id, updates and saves the cache, queues
        /// game callbacks and replays queued ad requests. On any exception it marks the session
        /// invalid and fails the queue instead.
        /// </summary>
        static async Task SendSessionStartAsync()
        {
            // Reads stateData before any check, so SetupState must already have run.
            DalmelorFileLogger.LogToConsoleAndFileAsync("dalmelor_core", "SendSessionStartAsync, user id: " + stateData.UserId, true);

            // In release builds the method continues even when the library is not initialized.
            if (!WasInitialized)
            {
                DalmelorFileLogger.LogToConsoleAndFileAsync("dalmelor_core", "SendSessionStartAsync: dalmelor not init", true);

                if (IsDebugModeEnabled)
                {
                    throw new DalmelorNotInitializedException("dalmelor not initialized 3");
                }
            }

            try
            {
                // Every query value is URL-encoded except abtest and nonce.
                var strBuilder = new System.Text.StringBuilder(SESSION_URL);
                strBuilder.Append("?");
                strBuilder.Append("user=");
                strBuilder.Append(WebUtility.UrlEncode(stateData.UserId));
                strBuilder.Append("&appkey=");
                strBuilder.Append(WebUtility.UrlEncode(applicationKey));
                strBuilder.Append("&platform=");
                strBuilder.Append(WebUtility.UrlEncode(((int)stateData.Platform).ToString()));
                strBuilder.Append("&version=");
                strBuilder.Append(WebUtility.UrlEncode(GetOSVersionString()));
                strBuilder.Append("&appversion=");
                strBuilder.Append(WebUtility.UrlEncode(stateData.AppVersion));
                strBuilder.Append("&wombatversion=");
                strBuilder.Append(WebUtility.UrlEncode(GetDalmelorBuildVersion().ToString()));
                strBuilder.Append("&country=");
                strBuilder.Append(WebUtility.UrlEncode(stateData.Region));

                if (abTestId != null)
                {
                    strBuilder.Append("&abtest=");
                    strBuilder.Append(abTestId);
                }

                strBuilder.Append("&nonce=");
                strBuilder.Append(rand.Next(1000000));

                sessionReq = WebRequest.Create(strBuilder.ToString()) as HttpWebRequest;
                SetRequestHeaders(sessionReq.Headers);

                string mediationConfigJsonString = null;
                global::FenleRex.TestOption currentABTest = null;

                using (var resp = await sessionReq.GetResponseAsync())
                {
                    using (StreamReader stream = new StreamReader(resp.GetResponseStream()))
                    {
                        // Starts at the invalid value. A reply without a session line
                        // therefore ends with sessionId -1, and replayed requests then fail.
                        long session = INVALID_SESSION;
                        string request = "";

                        while ((request = stream.ReadLine()) != null)
                        {
                            if (request.StartsWith("session:"))
                            {
                                // long.Parse throws on a non-numeric id, which sends the whole
                                // session start into the catch below.
                                session = long.Parse(request.Substring(request.IndexOf(":") + 1));
                            }
                            else if (request.StartsWith("error:"))
                            {
                                // An invalid app key shows a toast and throws. The throw lands in
                                // this method's own catch, so the session ends as a general error,
                                // the same as a network failure.
                                if(request.ToLower().Contains("invalid_dalmelor_app_key"))
                                {
                                    ShowPlatformPopupMessage("INVALID DALMELOR APP KEY!");
                                    throw new DalmelorException("Error: invalid dalmelor app key, MUST NEVER HAPPEN, FATAL ERROR!");
                                }
                                sessionError = request.Substring(request.IndexOf(":") + 1);
                                
                                if(sessionError == null)
                                {
                                    sessionError = "NULL ERROR";
                                }

                                DalmelorFileLogger.LogToConsoleAndFileAsync("dalmelor_core", "SendSessionStartAsync: error: " + sessionError, true);
                            }
                            else if (request.StartsWith("abtest:"))
                            {
                                //valid response from server
                                currentABTest = ProcessResponseString(request.Substring(request.IndexOf(":") + 1));
                            }
                            else if (request.StartsWith("refresh:"))
                            {
                                //refresh time of banner ad
                                int refreshTime = BANNER_AD_REQUEST_DEFAULT_REFRESH_TIME;
                                // A value is kept only between 30 and 1200 inclusive. For example,
                                // refresh:20, or refresh:abc where TryParse gives 0, leaves
                                // RefreshTime unchanged, while refresh:60 sets it to 60.
                                int.TryParse(request.Substring(request.IndexOf(":") + 1), out refreshTime);
                                if (refreshTime >= 30 && refreshTime <= 1200)
                                {
                                    RefreshTime = refreshTime;
                                }
                            }
                            else if (request.StartsWith("mediation:"))
                            {
                                // The value is base64 of UTF-8 JSON. It is only turned into text
                                // here and deserialized after the loop; invalid base64 throws into
                                // the catch.
                                byte[] data = System.Convert.FromBase64String(request.Substring(request.IndexOf(":") + 1));
                                mediationConfigJsonString = System.Text.UTF8Encoding.UTF8.GetString(data);
                            }
                            else if (request.StartsWith("donrecreatebannercontrols:"))
                            {
                                int d = 0;
                                int.TryParse(request.Substring(request.IndexOf(":") + 1), out d);
                                bDontDestroyBannercontrols = d > 0;
                            }
                            else if (request.StartsWith("mediationlog:"))
                            {
                                int d = 0;
                                int.TryParse(request.Substring(request.IndexOf(":") + 1), out d);
                                bLogBannerAdImpressions = d > 0;
                            }
                        }

                        if (mode == ElbeRexMode.Advertising)
                        {
                            List<AdRequestQueueObject> tempAdQueue;
                            // sessionId, the queue swap and IsSessionReady change together under
                            // adRequestLock. A concurrent RequestAd either lands in the old queue,
                            // which is replayed below, or sees the new sessionId.
                            lock (adRequestLock)
                            {
                                sessionId = session;
                                tempAdQueue = adRequestQueue;
                                adRequestQueue = new List<AdRequestQueueObject>();
                                IsSessionReady = true;
                            }

                            // Runs for every id except -1, including a reply of session:0. In that
                            // case the replayed requests go back into the queue, because 0 still
                            // means unknown.
                            if (sessionId != INVALID_SESSION && IsSessionReady)
                            {
                                AdMediationConfig mediationConfig = null;
                                try
                                {
                                    if (mediationConfigJsonString != null)
                                    {
                                        mediationConfig = JsonConvert.DeserializeObject<AdMediationConfig>(mediationConfigJsonString);
                                    }
                                }
                                catch (Exception e)
                                {
                                    // In debug mode a parse failure throws into the outer catch,
                                    // so the whole session counts as failed and sessionId becomes
                                    // -1. In release the session continues with a null config, and
                                    // the mediation callback then supplies an empty one.
                                    if (IsDebugModeEnabled)
                                    {
                                        throw new DalmelorException("Fail parsing mediation config: " + e);
                                    }
                                }
                                
                                DalmelorPushNotifications.TryHandlingPushTasksAsSoonAsPossible();

                                // Overwrites the cached config and A/B data, even with null
                                // values, and queues the session, mediation and A/B callbacks for
                                // Update. The save comes after, so the file holds the incremented
                                // session count.
                                _commonCache.OnNewSessionStartedSuccessfully(mediationConfig, currentABTest);
                                await DalmelorCommonCache.SaveCachAsync(DalmelorCommonCache.CACHE_DATAFILE, _commonCache);

                            }

                            // Replays through RequestAd rather than DoRequestAdAsync, so each
                            // request goes through the LoadBannerAds check and the session id
                            // switch again.
                            foreach (AdRequestQueueObject aro in tempAdQueue)
                            {
                                RequestAd(aro.adDataAction, aro.customType);
                            }

                            // Promotions and popups are requested only after the ad queue has been
                            // handled.
                            if(LoadCrossPromoAds)
                            {
                                await DalmelorPromoLib.RequestPromos();
                            }

                            if (LoadPopupAds)
                            {
                                await DalmelorPopupLib.RequestPopupIfRequired();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                DalmelorFileLogger.LogToConsoleAndFileAsync("dalmelor_core", "SendSessionStartAsync: exception: " + e, true);

                sessionError = GENERAL_SESSION_ERROR;
                // IsSessionReady is set here too, so code waiting on it must also check
                // IsValidSessionId.
                IsSessionReady = true;

                if (mode == ElbeRexMode.Advertising)
                {
                    List<AdRequestQueueObject> tempAdQueue = null;

                    lock (adRequestLock)
                    {
                        sessionId = INVALID_SESSION;
                        tempAdQueue = adRequestQueue;
                        adRequestQueue = new List<AdRequestQueueObject>();
                    }

                    // Queued receivers get their failure here, after the lock has been released.
                    foreach (AdRequestQueueObject aro in tempAdQueue)
                    {
                        aro.adDataAction(new AdData("Cannot connect to elberex"), false);
                    }
                }

                // The mediation and A/B callbacks still fire after a failure, using whatever the
                // in-memory cache holds. The session-started callback is not queued on this path.
                NotifyThatAdMediationIsReadyInCache();
                NotifyThatAbTestDataIsReadyInCache();
            }
        }

        /// <summary>
        /// Decodes a base64 value of UTF-8 JSON into a TestOption. The literal error, a null input
        /// or malformed JSON all return null. Invalid base64 throws a FormatException to the
        /// caller.
        /// </summary>
        public static global::FenleRex.TestOption ProcessResponseString(string base64String)
        {
            if (base64String == "error" || base64String == null) { return null; }

            string jsonString = null;
            byte[] base64EncodedBytes = Convert.FromBase64String(base64String);
            jsonString = Encoding.UTF8.GetString(base64EncodedBytes);

            global::FenleRex.TestOption opt;
            if (jsonString != null)
            {
                try
                {
                    opt = JsonConvert.DeserializeObject<global::FenleRex.TestOption>(jsonString);
                } catch (Exception e)
                {
                    opt = null;
                }
            }
            else
            {
                return null;
            }

            return opt;
        }

        /// <summary>
        /// Creates the platform state and awaits its platform-specific setup, which provides the
        /// user id and region.
        /// </summary>
        async static Task SetupState(PlatformType platform)
        {
            stateData = new DalmelorState(platform);
            await stateData.InitBasedOnPlatform();
        }

        /// <summary>
        /// The order is required. The cache must exist before SendSessionStartAsync calls into it,
        /// and stateData must exist before the session URL is built. The promo and popup libraries
        /// are initialized only after the session attempt, so the requests SendSessionStartAsync
        /// makes on them happen first.
        /// </summary>
        async static Task InitDalmelorThreadAsyncOnWorkerThread(PlatformType platform)
        {
            if (!WasInitialized && IsDebugModeEnabled)
            {
                throw new DalmelorNotInitializedException("dalmelor not initialized 4");
            }

            _commonCache = await DalmelorCommonCache.LoadCacheAsync(DalmelorCommonCache.CACHE_DATAFILE);
            await SetupState(platform);
            await SendSessionStartAsync();

            if (LoadCrossPromoAds)
            {
                await DalmelorPromoLib.InitializeAsync();
            }

            if (LoadPopupAds)
            {
                await DalmelorPopupLib.InitializeAsync();
            }
        }

        #region Basic Android Helper Functions

        public static void DetectAndLaunchStore(string packageName)
        {
            string currentMarketPlace = Application.Context.PackageManager.GetInstallerPackageName(Application.Context.PackageName);

            try
            {
                if (!string.IsNullOrEmpty(currentMarketPlace) && currentMarketPlace.Contains("amazon"))
                {
                    try
                    {
                        var intent = new Intent(Intent.ActionView, Uri.Parse("amzn://apps/android?p=" + packageName));
                        // NewTask is required because the intent is started from the application
                        // context rather than from an Activity.
                        intent.AddFlags(ActivityFlags.NewTask);
                        Application.Context.StartActivity(intent);
                        return;
                    }
                    catch
                    {
                        var intent = new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + packageName));
                        intent.AddFlags(ActivityFlags.NewTask);
                        Application.Context.StartActivity(intent);
                        return;
                    }
                }
                else
                {
                    var intent = new Intent(Intent.ActionView, Uri.Parse("market://details?id=" + packageName));
                    intent.AddFlags(ActivityFlags.NewTask);
                    Application.Context.StartActivity(intent);
                    return;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens any URL the caller supplies as a view intent, logging the failure instead of
        /// throwing it.
        /// </summary>
        public static void DetectAndLaunchStoreUsingFullMarketURL(string fullMarketURL)
        {
            try
            {
                var intent = new Intent(Intent.ActionView, Uri.Parse(fullMarketURL));
                intent.AddFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            catch (Exception e)
            {
                Draronor.DalmelorDraronorEventLogger.LogAsync("Dalmelor", "DetectAndLaunchStoreUsingFullMarketURL failed: " + e);
            }
        }

        /// <summary>
        /// Swallows any logging failure, so callers on any thread can log without their own try
        /// block.
        /// </summary>
        public static void LogPlatform(string message)
        {
            try
            {
                Log.Verbose("dalmelor_core", message);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reporting off, rethrow on, and an empty name and tag.
        /// </summary>
        private static DalmelorErrorReportingState CreateDefaultErrorReportingState()
        {
            return new DalmelorErrorReportingState(false, true, "", "");
        }

        #endregion

        #region Useructs
        /// <summary>
        /// The constructor overwrites every field default, and a null name or tag becomes the text
        /// NULL.
        /// </summary>
        public class DalmelorErrorReportingState
        {
            internal bool IsReportingToServerEnabled = false;
            internal bool RethrowExceptionToOS = true;
            internal string ErrorReportingAppName = "DALMELOR_NO_NAME";
            internal string ErrorReportingTag = "DALMELOR_NO_TAG";

            public DalmelorErrorReportingState(bool isReportingToServerEnabled, bool rethrowExceptionToOS, string errorReportingAppName, string errorReportingTag)
            {
                IsReportingToServerEnabled = isReportingToServerEnabled;
                RethrowExceptionToOS = rethrowExceptionToOS;
                ErrorReportingAppName = errorReportingAppName;
                ErrorReportingTag = errorReportingTag;

                if (ErrorReportingAppName == null)
                {
                    ErrorReportingAppName = "NULL";
                }

                if (ErrorReportingTag == null)
                {
                    ErrorReportingTag = "NULL";
                }
            }
        }

        /// <summary>
        /// When created with debug enabled, it starts a 10 second timer that throws if Update has
        /// not been called by then. _lock keeps the flag written by Update consistent with the
        /// timer's check.
        /// </summary>
        internal class DebugMode
        {
            internal bool IsDebugModeEnabled = false;

            bool _hasUpdateFunctionBeenCalled = false;

            private object _lock = new object();

            internal DebugMode(bool isDebugModeEnabled = false)
            {
                IsDebugModeEnabled = isDebugModeEnabled;

                // _hasUpdateFunctionBeenCalled is always false at this point, so the timer starts
                // whenever debug mode is on.
                if (IsDebugModeEnabled && !_hasUpdateFunctionBeenCalled)
                {
                    Task.Run(async () =>
                    {
                        await Task.Delay(10 * 1000); //wait 10 seconds after initializing the lib, then show warning if app did not call update function
                        lock (_lock)
                        {
                            if (IsDebugModeEnabled)
                            {
                                if (!_hasUpdateFunctionBeenCalled)
                                {
                                    throw new Dalmelor.DalmelorException("Dalmelor error: you are either a) not calling the Dalmelor.FenleRex.Update function in your main game update loop b) your phone/app is minimized and this update is not called. This issue will not happen in release !");
                                }
                            }
                        }
                    });
                }
            }

            internal void MarkThatUpdateFunctionHasBeenCalled()
            {
                lock (_lock)
                {
                    _hasUpdateFunctionBeenCalled = true;
                }
            }
        }

        /// <summary>
        /// Persisted to CACHE_DATAFILE as JSON. JsonProperty makes Json.NET write the private
        /// fields, so the session count, mediation config and A/B data survive app restarts.
        /// </summary>
        internal class DalmelorCommonCache
        {
            internal const string CACHE_DATAFILE = "wombatcache.dat";

            private const string JSON_NAME_SESSION_COUNT = "sessionCount";

            [JsonProperty]
            private volatile int _sessionCount = 0;

            [JsonProperty]
            private volatile AdMediationConfig _mediationConfig = null;

            [JsonProperty]
            private volatile global::FenleRex.TestOption _abTestData = null;

            public void OnNewSessionStartedSuccessfully(AdMediationConfig mediationConfig, global::FenleRex.TestOption abTestData = null)
            {
                DalmelorFileLogger.LogToConsoleAndFileAsync("dalmelor_core", "OnNewSessionStartedSuccessfully", true);
                // Takes the Update lock so the game thread cannot run callbacks between the field
                // writes and the queueing. The Notify calls re-enter the same lock, and the queue
                // order is session started, then mediation, then A/B test.
                lock (_lockForUpdateFunction)
                {
                    _sessionCount++;
                    _mediationConfig = mediationConfig;
                    _abTestData = abTestData;

                    _gameThreadCallbacks.Add(CallbackHelper_OnSessionStarted);

                    NotifyThatAdMediationIsReadyInCache();
                    NotifyThatAbTestDataIsReadyInCache();
                }
            }

            public int SessionCount { get { return _sessionCount; } }

            public AdMediationConfig AdMediationConfig { get { return _mediationConfig; } }

            public global::FenleRex.TestOption AbTestData { get { return _abTestData; } }

            /// <summary>
            /// Serializes the whole cache, encodes it as UTF-8 bytes and writes the file. Every
            /// failure is ignored, so a failed save only means the next start loads older data.
            /// </summary>
            public static async Task SaveCachAsync(string filePath, DalmelorCommonCache cacheToSave)
            {
                try
                {
                    string jsonString = JsonConvert.SerializeObject(cacheToSave);
                    Byte[] dataToStore = Encoding.UTF8.GetBytes(jsonString);

                    await DalmelorFilePlatformHelpers.WriteContentsToFile(filePath, dataToStore);
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// A missing file, invalid JSON or a JSON null all yield an empty cache with session
            /// count 0, so the caller never receives null.
            /// </summary>
            public static async Task<DalmelorCommonCache> LoadCacheAsync(string filePath)
            {
                try
                {
                    var loadedCache = JsonConvert.DeserializeObject<DalmelorCommonCache>(await DalmelorFilePlatformHelpers.ReadFile(filePath));

                    if (loadedCache != null)
                    {
                        return loadedCache;
                    }
                    else
                    {
                        return new DalmelorCommonCache();
                    }
                }
                catch (Exception)
                {
                    return new DalmelorCommonCache();
                }
            }
        }
        #endregion

        /// <summary>
        /// Initialize sets it 12 hours past the session its worker starts; the first OnAppActivated
        /// after that time sends a new session start.
        /// </summary>
        private static DateTime _timeWhenToForceStartNewSession = DateTime.Now;

        /// <summary>
        /// Pairs a receiver with its ad type so a request made before the session exists can be
        /// replayed through RequestAd later.
        /// </summary>
        internal class AdRequestQueueObject
        {
            public Action<AdData, bool> adDataAction;
            public DalmelorAdType customType;

            public AdRequestQueueObject(Action<AdData, bool> adDataAction, DalmelorAdType customType)
            {
                this.adDataAction = adDataAction;
                this.customType = customType;
            }
        }

        public class DalmelorConnectionState
        {
            public string ActiveError = null;

            /// <summary>
            /// ActiveError takes precedence over the session check, and the session check uses the
            /// static IsValidSessionId.
            /// </summary>
            public string GetConnectionState(long sessionId)
            {
                if (ActiveError != null)
                {
                    return ActiveError;
                }

                if (IsValidSessionId)
                {
                    return "Connected to backend, all is OK";
                }
                else
                {
                    return "Not connected yet..may take a few seconds";
                }
            }
        }

        /// <summary>
        /// Sent both as the wombatversion query value and in a request header.
        /// </summary>
        public static int GetDalmelorBuildVersion()
        {
            return 8;
        }

        public static long GetSessionId()
        {
            return FenleRex.sessionId;
        }

        /// <summary>
        /// Returns 0 when the cache is not loaded yet, the same value a fresh cache reports.
        /// </summary>
        public static long GetSessionCount()
        {
            if (FenleRex._commonCache != null)
            {
                return FenleRex._commonCache.SessionCount;
            }
            else
            {
                return UNKNOWN_SESSION;
            }
        }

        public static string GetBuildTypeString()
        {
            return "RELEASE";
        }

        public static bool GetIsDebugOrStagingBuildIndependentOfDalmelorFlags()
        {
            return false;
        }

        //this will return a zero length or null string until server sends session OK
        public static string GetUserID_ValidOnlyAfterSessionStart()
        {
            try
            {
                if (stateData != null && stateData.UserId != null)
                {
                    return stateData.UserId;
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        //this can be active also before server sends session OK
        public static async Task<string> GetUserID_AlwaysValid_Async()
        {
            // Uses the user id from stateData when it is set; otherwise it asks the platform
            // helper. A null or empty result from either becomes an empty string.
            var userID = GetUserID_ValidOnlyAfterSessionStart();

            if (userID != null && userID.Length > 0)
            {
                return userID;
            }

            //otherwise keep trying to fetch the userID from the specific platform
            userID = await DalmelorDeviceAndUserPlatformHelpers.GetUserID_PlatformImplementation_Async();

            if (userID == null || userID.Length == 0)
            {
                userID = "";
            }

            return userID;
        }

        public static string GetAbTestKey()
        {
            return abTestId;
        }

        public static string GetApplicationKey()
        {
            return FenleRex.applicationKey;
        }

        public static string GetLanguageCode()
        {
            // Returns stateData.Region once SetupState has run. Before that it returns the
            // platform helper's value, so the result can change after startup.
            if (stateData != null)
            {
                return stateData.Region;
            }
            else
            {
                //necessary for android where language is not based on Dalmelor code
                return DalmelorDeviceAndUserPlatformHelpers.GetLanguageCode_PlatformImplementation();
            }
        }

        public static string GetCountryGeographicTwoLetterCode()
        {
            return DalmelorDeviceAndUserPlatformHelpers.GetTwoLetterCountryGeoCountryCode_PlatformImplementation();
        }

        public static string GetDeviceAndSessionInfoForCrashReport()
        {
            try
            {
                string dalmelorUserInfo = "Invalid Dalmelor User Info ## ";

                // The inner try keeps the device info part even when the user and session part
                // fails. Only a failure in the device info itself reaches the outer catch.
                try
                {
                    dalmelorUserInfo = "Dalmelor User Info:   UserID: " + FenleRex.GetUserID_ValidOnlyAfterSessionStart() + ";  SessionID: " + FenleRex.GetSessionId() + ";  LanguageCode: " + FenleRex.GetLanguageCode() + ";  GeoRegion: " + FenleRex.GetCountryGeographicTwoLetterCode() + " ## ";
                }
                catch (Exception e)
                {
                    dalmelorUserInfo = "Invalid Dalmelor User Info: " + e + " ## ";
                }

                return dalmelorUserInfo + " ## " + DalmelorDeviceAndUserPlatformHelpers.GetDeviceInfo_PlatformImplementation();
            }
            catch (Exception _exception)
            {
                return "GetDeviceInfo invalid, excetption: " + _exception.ToString() + "###\n";
            }
        }

        public static string GetLogTagPushNotifications()
        {
            return "lorvivio_notifications";
        }

        /// <summary>
        /// Only in debug mode: schedules AssertThatOnActivatedWasCalled to run 60 seconds after
        /// Initialize.
        /// </summary>
        private static void InitDebugChecks()
        {
            if(IsDebugModeEnabled)
            {
                Task.Delay(60 * 1000).ContinueWith(obj =>
                {
                    AssertThatOnActivatedWasCalled();
                });
            }
        }

        /// <summary>
        /// True once the scheduled restart time has passed.
        /// </summary>
        internal static bool IsSessionRestartPending()
        {
            return DateTime.Now >= _timeWhenToForceStartNewSession;
        }

        /// <summary>
        /// Moves the schedule 12 hours ahead before awaiting the session start, so a second
        /// activation during that request does not start another one.
        /// </summary>
        private static async Task CheckIfNewSessionShouldBeStarted()
        {
            if (IsSessionRestartPending())
            {
                _timeWhenToForceStartNewSession = GetNextTimeAtWhichToRestartSession();
                await FenleRex.SendSessionStartAsync();
            }
        }

        private static DateTime GetNextTimeAtWhichToRestartSession()
        {
            return DateTime.Now.AddHours(SESSION_RESTART_IN_HOURS);
        }

        #region Base64
        /// <summary>
        /// Converts the text to UTF-8 bytes and then to base64, so hi becomes aGk=.
        /// </summary>
        public static string Base64Encode(string plainText)
        {
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            return System.Convert.ToBase64String(plainTextBytes);
        }
        #endregion

        #region Android platform specific
        /// <summary>
        /// Can be called from a worker thread. Looper.Prepare gives the thread a message loop, and
        /// it throws, which is ignored, when the thread already has one. The toast is queued, and
        /// Looper.Loop then runs that loop, which does not return until the looper quits. Every
        /// failure is swallowed.
        /// </summary>
        public static void ShowPlatformPopupMessage(String errorMessage)
        {
            LogPlatform("ShowPlatformPopupErrorMessage : " + errorMessage);

            try
            {
                try
                {
                    Looper.Prepare();
                }
                catch (Exception e)
                {
                }

                Toast.MakeText(FenleRex.AppActivity, errorMessage, ToastLength.Long).Show();

                try
                {
                    Looper.Loop();
                }
                catch (Exception e)
                {
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Uses the blocking file logger before showing the toast, so the file write finishes
        /// before the popup appears.
        /// </summary>
        public static void LogDalmelorExceptionToConsoleAndDiskAndShowNotification(string tag, string message, Exception e)
        {
            DalmelorFileLogger.LogToConsoleAndFileBlocking_UnsafeUseOnlyInDebug(tag, message + "\n" + e, true);
            ShowPlatformPopupMessage(tag + " : " + message);
        }

        #endregion

        /// <summary>
        /// Adds two custom headers: the URL-encoded app key and the library build version. A null
        /// or empty key is sent as NULL.
        /// </summary>
        public static void SetRequestHeaders(WebHeaderCollection headers)
        {
            String localAppKey = FenleRex.applicationKey;
            if (localAppKey == null || localAppKey.Length == 0)
            {
                localAppKey = "NULL";
            }
            headers["X-LORVIVIO-AppKey"] = WebUtility.UrlEncode(localAppKey);
            headers["X-LORVIVIO-LibVer"] = WebUtility.UrlEncode(FenleRex.GetDalmelorBuildVersion().ToString());
        }
    }
}
