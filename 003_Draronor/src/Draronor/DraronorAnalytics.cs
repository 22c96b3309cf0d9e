/*
 * Collects the game's analytics calls behind one lazily created platform instance and sends every
 * event through a shared message queue instead of calling the platform directly. Public helper
 * objects such as Screen, Dialog, VideoAd or Popups turn game happenings into
 * AnalyticsMessageScreen or AnalyticsMessageSimple objects and hand them to the enqueuer, which
 * later runs Execute on each one. Execute calls back into the protected abstract LogEvent and
 * LogEventScreenView overloads that the platform subclass implements. The screen and dialog
 * helpers also share the last reported names, so a closing dialog can resend the screen underneath
 * it.
 */
using System;

namespace Draronor
{
    // <summary>
    // This handles Analytics. We can use firebase analytics. It does platform indepenent
    // screen event handling.
    // </summary>
    internal abstract class DraronorAnalytics
    {
        /// <summary>
        /// Every helper reaches the queue through this property, so all events share one enqueuer
        /// and one set of helper objects. The Android implementation is built on first access and
        /// then kept in the static field.
        /// </summary>
        public static DraronorAnalytics Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DraronorAnalyticsAndroid();
                }

                return _instance;
            }
        }

        // <summary> Log a page view. Screen names should be in the format "1.1_Menu_Title". </summary>
        public void LogEventScreenView_DangerousDoNotUse(string screenName)
        {
            Dalmelor.FenleRex.LogPlatform("Analytics::LogEventScreenView_DV: Screen Visible:" + screenName);
            // Unlike Screen.OnScreenVisibilityChanged, this queues the view without updating
            // LastSetScreenOrDialogName or Screen.LastVisibleScreen, so the restore logic in
            // DialogEvents never sees screens reported this way.
            Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(new AnalyticsMessageScreen(screenName));
        }

        /// <summary>
        /// Protected, so only a platform subclass can report that its backend is ready; the signal
        /// goes to the same enqueuer that received the queued messages.
        /// </summary>
        protected void OnAnalyticsInitialized()
        {
            _messageEnqueuer.OnAnalyticsInitialized();
        }

        public abstract void FlushAsync();

        /// <summary>
        /// Throws on the first rule broken: null, 40 or more characters (so at most 39), a
        /// firebase_, google_ or ga_ prefix, a first character that is not a letter, or any
        /// character other than a letter, digit or underscore. For example "Level_1" passes,
        /// "1Level" fails on its first character and "ga_level" fails on its prefix. An empty
        /// string passes every check because the first-letter test is skipped when the length is
        /// zero.
        /// </summary>
        protected void ValidateParamName(string param)
        {
            if (param == null)
            {
                throw new Exception("Analytics event param value is null!");
            }

            int maxSize = 40;
            if (param.Length >= maxSize)
            {
                throw new Exception("Analytics event param value to long, can be max: " + maxSize.ToString());
            }

            if (param.StartsWith("firebase_"))
            {
                throw new Exception("Analytics event param value: cannot start with _firebase");
            }

            if (param.StartsWith("google_"))
            {
                throw new Exception("Analytics event param value: cannot start with google_");
            }

            if (param.StartsWith("ga_"))
            {
                throw new Exception("Analytics event param value: cannot start with ga_");
            }

            if (param.Length > 0 && Char.IsLetter(param[0]) == false)
            {
                throw new Exception("Analytics event param name: first character must be a letter!");
            }

            for (int i = 0; i < param.Length; i++)
            {
                char letter = param[i];
                // Char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII ones.
                if (Char.IsLetterOrDigit(letter) == false && letter != '_')
                {
                    throw new Exception("Analytics event param value: Invalid character!");
                }
            }
        }

        protected static void SetAnalyticsEnabledBasedOnPercent(int percent)
        {
            // static random is crap, creates variables that are too similar - init new object each time: 
            System.Random rand = new System.Random();

            // Next(0, 100) yields 0 to 99, so a percent of 0 always disables, 100 or more always
            // enables, and 25 enables about one run in four. The result goes into the static flag
            // shared by every instance.
            _areAnalyticsEnabled = rand.Next(0, 100) < percent;
            Dalmelor.FenleRex.LogPlatform("SetAnalyticsEnabledBasedOnPercent: Release build percent: " + percent.ToString() + ", is enabled based on random: " + _areAnalyticsEnabled.ToString());
        }


        // <summary>
        // Helper class for screen change events.
        // </summary>
        public class AnalyticsMessageScreen : DraronorAnalyticsMessageEnqueuer.AnalyticsMessageBase
        {
            protected string _screenName = "";

            public AnalyticsMessageScreen(string screenName)
            {
                _screenName = screenName;
            }

            /// <summary>
            /// Private, so a screen message can only be built with a name.
            /// </summary>
            private AnalyticsMessageScreen() { }

            /// <summary>
            /// Runs when the enqueuer executes the message, not when it is created; as a nested
            /// class it may call the protected LogEventScreenView on the singleton.
            /// </summary>
            public override void Execute()
            {
                DraronorAnalytics.Instance.LogEventScreenView(_screenName);
            }
        }

        // <summary>
        // Helper class for event logging events.
        // </summary>
        public class AnalyticsMessageSimple : DraronorAnalyticsMessageEnqueuer.AnalyticsMessageBase
        {
            protected string _param1, _param2, _param3;
            /// <summary>
            /// A null here means no number was given, which keeps an explicit 0 distinct from an
            /// absent value.
            /// </summary>
            protected int? _numeric; // for some reason C# is not fooling me - need to make it nullable of type int

            public AnalyticsMessageSimple(string param1) { this._param1 = param1; }
            public AnalyticsMessageSimple(string param1, string param2) { this._param1 = param1; this._param2 = param2; }
            public AnalyticsMessageSimple(string param1, string param2, string param3) { this._param1 = param1; this._param2 = param2; this._param3 = param3; }
            public AnalyticsMessageSimple(string param1, int numeric) { this._param1 = param1; this._numeric = numeric; }
            public AnalyticsMessageSimple(string param1, string param2, int numeric) { this._param1 = param1; this._param2 = param2; this._numeric = numeric; }
            public AnalyticsMessageSimple(string param1, string param2, string param3, int numeric) { this._param1 = param1; this._param2 = param2; this._param3 = param3; this._numeric = numeric; }

            /// <summary>
            /// Private, so every message is built through a constructor that takes at least a first
            /// parameter.
            /// </summary>
            private AnalyticsMessageSimple() { }

            /// <summary>
            /// Picks the LogEvent overload from which fields are set: the nullable number chooses
            /// between the numeric and text-only overloads, and the string fields must be filled
            /// from the first one onward. For example, ("Review", "Click") reaches LogEvent(param1,
            /// param2). A message with param1 null, or with param3 set but param2 null, matches no
            /// branch and logs nothing.
            /// </summary>
            public override void Execute()
            {
                if (_numeric.HasValue)
                {
                    if (_param1 != null && _param2 != null && _param3 != null)
                    {
                        DraronorAnalytics.Instance.LogEvent(_param1, _param2, _param3, _numeric.Value);
                    }
                    else if (_param1 != null && _param2 != null && _param3 == null)
                    {
                        DraronorAnalytics.Instance.LogEvent(_param1, _param2, _numeric.Value);
                    }
                    else if (_param1 != null && _param2 == null && _param3 == null)
                    {
                        DraronorAnalytics.Instance.LogEvent(_param1, _numeric.Value);
                    }
                }
                else
                {
                    if (_param1 != null && _param2 != null && _param3 != null)
                    {
                        DraronorAnalytics.Instance.LogEvent(_param1, _param2, _param3);
                    }
                    else if (_param1 != null && _param2 != null && _param3 == null)
                    {
                        DraronorAnalytics.Instance.LogEvent(_param1, _param2);
                    }
                    else if (_param1 != null && _param2 == null && _param3 == null)
                    {
                        DraronorAnalytics.Instance.LogEvent(_param1);
                    }
                }
            }
        }

        /// <summary>
        /// Each overload wraps its arguments in an AnalyticsMessageSimple with the matching fields
        /// set and queues it, so the overload chosen here fixes which LogEvent overload runs later.
        /// </summary>
        public class CustomEvents
        {
            public void LogCustomEvent(string category)
            {
                DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                       new AnalyticsMessageSimple(category));
            }

            public void LogCustomEvent(string category, string param2)
            {
                DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                       new AnalyticsMessageSimple(category, param2));
            }

            public void LogCustomEvent(string category, string param2, string param3)
            {
                DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                       new AnalyticsMessageSimple(category, param2, param3));
            }

            public void LogCustomEvent(string category, int numeric)
            {
                DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                       new AnalyticsMessageSimple(category, numeric));
            }

            public void LogCustomEvent(string category, string param2, int numeric)
            {
                DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                       new AnalyticsMessageSimple(category, param2, numeric));
            }

            public void LogCustomEvent(string category, string param2, string param3, int numeric)
            {
                DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                       new AnalyticsMessageSimple(category, param2, param3, numeric));
            }
        }

        // <summary>
        // Helper class for event logging events.
        // </summary>
        public class VideoAdEvents
        {
            /// <summary>
            /// Passed as the first parameter, so every video event reaches LogEvent with three
            /// strings: category, video name and description.
            /// </summary>
            private const string category = "VideoAd";

            // <summary>
            // Log custom event such as load failure, video failure, video shown, ... etc
            // </summary>
            public void OnVideoEvent(string videoName, string eventDescription)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::OnVideoEvent: " + videoName + " -> " + eventDescription);
                // Goes through Custom rather than the enqueuer directly, so it is queued the same
                // way as any other custom event; the platform log line is written immediately.
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, videoName, eventDescription);
            }
        }


        // <summary>
        // Helper class for event logging events.
        // </summary>
        public class InterstitialAdEvents
        {
            private const string category = "InterstitialAd";


            // <summary>
            // Log custom event such as load failure, interstitial failure, interstitial shown, ... etc
            // </summary>
            public void OnInterstitialEvent(string interstitialName, string eventDescription)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::OnInterstitialEvent: " + interstitialName + " -> " + eventDescription);
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, interstitialName, eventDescription);
            }
        }


        // <summary>
        // Helper class for event logging events.
        // </summary>
        public class BannerAdEvents
        {
            private const string category = "BannerAd";


            // <summary>
            // Log custom event such as load failure, interstitial failure, interstitial shown, ... etc
            // </summary>
            public void OnBannerEvent(string bannerName, string eventDescription)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::OnBannerEvent: " + bannerName + " -> " + eventDescription);
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, bannerName, eventDescription);
            }
        }


        // <summary>
        // Helper class for event logging events.
        // </summary>
        public class NativeAdEvents
        {
            private const string category = "NativeAd";


            // <summary>
            // Log custom event such as load failure, interstitial failure, interstitial shown, ... etc
            // </summary>
            public void OnNativeEvent(string bannerName, string eventDescription)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::OnNativeEvent: " + bannerName + " -> " + eventDescription);
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, bannerName, eventDescription);
            }
        }

        // <summary>
        // Helper class for event logging events.
        // </summary>
        public class IAPEvents
        {
            /// <summary>
            /// Purchases carry only the category and item name, so they reach the two-string
            /// LogEvent.
            /// </summary>
            private const string category = "IAP";


            // <summary>
            // Log custom event such as load failure, interstitial failure, interstitial shown, ... etc
            // </summary>
            public void OnIAPConsumed(string iapName)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::OnIAPConsumed: " + iapName);
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, iapName);
            }
        }

        // <summary>
        // Helper class for AppState dependent events.
        // </summary>
        public class AppCoreEvents
        {
            /// <summary>
            /// Each lifecycle event is this category plus a fixed second string, giving a
            /// two-string event.
            /// </summary>
            private const string category = "AppCore";


            public void OnActivated()
            {
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, "OnActivated");
            }

            public void OnDeactivated()
            {
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, "OnDeactivated");
            }
        }

        // <summary>
        // Helper class for screen change events.
        // </summary>
        public class ScreenEvents
        {
            // Track last screen name for visibility of dialogs
            public string LastVisibleScreen { get; private set; } = "None";


            /// <summary>
            /// Only a component turning visible is reported; a hidden screen changes none of the
            /// tracked names.
            /// </summary>
            public void OnScreenVisibilityChanged(JalviNoComponent screen, string niceScreenName)
            {
                if (screen.Visible)
                {
                    LogScreenChangeEvent(niceScreenName);
                }
                else
                {
                    // We currently do not track these screen chagnes
                }
            }

            // We don't want to expose this.
            private void LogScreenChangeEvent(string niceScreenName)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics: Screen Visible: " + niceScreenName);

                // Both names are set before the message is queued, so a dialog opened right
                // afterwards records this screen even if the queued view has not run yet.
                LastVisibleScreen = niceScreenName;
                DraronorAnalytics.Instance.LastSetScreenOrDialogName = niceScreenName;

                DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                       new AnalyticsMessageScreen(niceScreenName));
            }
        }

        // <summary>
        // Helper class for dialog change events.
        // </summary>
        public class DialogEvents
        {
            // Track the screen that was visible when the last dialog was shown
            public string LastVisibleScreenActiveWhenDialogShown { get; private set; } = "NoneDialog";

            /// <summary>
            /// On show, records which screen was last reported and queues the dialog as a screen
            /// view. On hide, queues the recorded screen again, but only if no other screen was
            /// reported in between. Example: Menu is shown, then Settings; hiding Settings resends
            /// Menu and sets LastSetScreenOrDialogName back to Menu. If Game was shown while
            /// Settings was open, hiding Settings sends nothing. The hide path does not check which
            /// dialog closed.
            /// </summary>
            public void OnDialogVisibilityChanged(JalviNoComponent dialog, string niceScreenName)
            {
                if (dialog.Visible)
                {
                    Dalmelor.FenleRex.LogPlatform("Analytics: Dialog Visible: " + niceScreenName);

                    DraronorAnalytics.Instance.LastSetScreenOrDialogName = niceScreenName;

                    // This snapshot is compared again in the hidden branch below.
                    LastVisibleScreenActiveWhenDialogShown = DraronorAnalytics.Instance.Screen.LastVisibleScreen;
                    DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                       new AnalyticsMessageScreen(niceScreenName));
                }
                else
                {
                    // Ignore the initial dialog hidden event
                    if (LastVisibleScreenActiveWhenDialogShown.CompareTo(DraronorAnalytics.Instance.Screen.LastVisibleScreen) == 0)
                    {
                        // The start values "NoneDialog" and "None" never compare equal, so a hide
                        // reported before any dialog was shown fails the test above.
                        // String.CompareTo returns 0 for equal names.
                        Dalmelor.FenleRex.LogPlatform("Analytics: Dialog restore screen state: " + niceScreenName + ", restored: " + LastVisibleScreenActiveWhenDialogShown);

                        DraronorAnalytics.Instance.LastSetScreenOrDialogName = LastVisibleScreenActiveWhenDialogShown;

                        DraronorAnalytics.Instance._messageEnqueuer.AddNewAnalyticsMessageAndTryExecuting(
                          new AnalyticsMessageScreen(LastVisibleScreenActiveWhenDialogShown));
                    }
                }
            }
        }


        // <summary>
        // Helper class for events targeting in-game reviews.
        // </summary>
        public class ReviewEvents
        {
            private const string category = "Review";

            /// <summary>
            /// Counts an impression only when the dialog has become visible, so hide notifications
            /// are dropped.
            /// </summary>
            public void ReviewGameDialogImpression(JalviNoComponent dialog)
            {
                if (dialog.Visible == true)
                {
                    Dalmelor.FenleRex.LogPlatform("Analytics::ReviewGameDialogImpression");
                    DraronorAnalytics.Instance.Custom.LogCustomEvent(category, "Impression");
                }
            }

            public void ReviewGameDialogClicked()
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::ReviewGameDialogClicked");
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, "Click");
            }
        }



        // <summary>
        // Helper class for dalmelor studios events targeting eg. crosspromotion.
        // </summary>
        public class DalmelorEvents
        {
            private const string category = "Dalmelor";

            public void SessionStarted()
            {
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, "SessionStarted");
            }

            public void MediationLoaded()
            {
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, "MediationLoaded");
            }
        }


        // <summary>
        // Helper class for events targeting crosspromotion using popups.
        // </summary>
        public class CrossPromotionPopupsEvents
        {
            private const string category = "CrossPromoPopup";

            /// <summary>
            /// The app name and popup id are joined with a double underscore into one third
            /// parameter, so "AppX" and "7" are logged as "AppX__7".
            /// </summary>
            public void Click(string appMarketedInPopup, string popupId)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::Popup Click");
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, "Click",
                                appMarketedInPopup + "__" + popupId);
            }

            public void Impressions(string appMarketedInPopup, string popupId)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::Popup Impression");
                DraronorAnalytics.Instance.Custom.LogCustomEvent(category, "Impression", appMarketedInPopup + "__" + popupId);
            }
        }

        // <summary>
        // Helper class for events targeting crosspromotion using grids.
        // </summary>
        public class CrossPromotionGridEvents
        {
            /// <summary>
            /// Used for all four grid events despite its name, including the small-button and
            /// homepage clicks.
            /// </summary>
            private const string categoryLargeAd = "CrossPromoGrid";

            public void SmallGridButtonClick(string appMarketedInAd, string promoId)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::Crosspromo: SmallGridButtonClick");
                DraronorAnalytics.Instance.Custom.LogCustomEvent(categoryLargeAd, "SmallGridButtonClick",
                                appMarketedInAd + "__" + promoId);
            }

            public void LargeAdImpression(string appMarketedInAd, string promoId)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::Crosspromo: LargeAdImpression");
                DraronorAnalytics.Instance.Custom.LogCustomEvent(categoryLargeAd, "LargeAdImpression", appMarketedInAd + "__" + promoId);
            }

            public void LargeAdclick(string appMarketedInAd, string promoId)
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::Crosspromo: LargeAdclick");
                DraronorAnalytics.Instance.Custom.LogCustomEvent(categoryLargeAd, "LargeAdclick", appMarketedInAd + "__" + promoId);
            }

            public void RSGHomepageClick()
            {
                Dalmelor.FenleRex.LogPlatform("Analytics::Crosspromo: RSGHomepageClick");
                // Only two strings, so unlike the other grid events this one reaches the
                // two-string LogEvent.
                DraronorAnalytics.Instance.Custom.LogCustomEvent(categoryLargeAd, "RSGHomepageClick");
            }
        }

        // <summary> Analytics track helpers - screens and dialogs: </summary>
        public ScreenEvents Screen = new ScreenEvents();
        /// <summary>
        /// Screen and Dialog read each other's tracked names through Instance, so both must live on
        /// the singleton object.
        /// </summary>
        public DialogEvents Dialog = new DialogEvents();

        // Track last screen name for visibility of dialogs
        public string LastSetScreenOrDialogName { get; private set; } = "";

        // <summary> Analytics modules - transparent as public fields: </summary>
        public AppCoreEvents AppCore = new AppCoreEvents();
        public CrossPromotionPopupsEvents Popups = new CrossPromotionPopupsEvents();
        public CrossPromotionGridEvents GridPromos = new CrossPromotionGridEvents();
        public DalmelorEvents ElbeRex = new DalmelorEvents();

        public CustomEvents Custom = new CustomEvents();
        public ReviewEvents Review = new ReviewEvents();

        public VideoAdEvents VideoAd = new VideoAdEvents();
        public InterstitialAdEvents InterstitialAd = new InterstitialAdEvents();
        public BannerAdEvents BannerAd = new BannerAdEvents();
        public NativeAdEvents NativeAd = new NativeAdEvents();
        public IAPEvents IAP = new IAPEvents();

        // <summary> message enqueuer and async callbacks: </summary>
        private DraronorAnalyticsMessageEnqueuer _messageEnqueuer = new DraronorAnalyticsMessageEnqueuer();

        // <summary> platform specific implementation: </summary>
        protected abstract void LogEventScreenView(string screenName);

        /// <summary>
        /// Each overload matches one field combination of AnalyticsMessageSimple; the subclass
        /// turns it into a platform call.
        /// </summary>
        protected abstract void LogEvent(string param1);
        protected abstract void LogEvent(string param1, string param2);
        protected abstract void LogEvent(string param1, string param2, string param3);
        protected abstract void LogEvent(string param1, int numeric);
        protected abstract void LogEvent(string param1, string param2, int numeric);
        protected abstract void LogEvent(string param1, string param2, string param3, int numeric);

        // <summary> capabilities and singleton instance: </summary>        
        protected static bool _areAnalyticsEnabled = true;
        private static DraronorAnalytics _instance = null;
    }
}
