/*
 * The word-search game. It names every asset, adds the loading screen, the main menu and the game
 * screen, loads the saved settings, counts the session, moves the daily puzzle on and starts the
 * ad server session. Each frame it also drives the ad zones, the game services and the ad server.
 */
using System;
using System.Collections.Generic;
using Dalmelor;
using Draronor;
using Draronor.Advertising;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using SimpleWordSearch;
using WordSearch.GameModel;

namespace WordSearch
{
    /// <summary>
    /// Extends JalviNo: the constructor does all setup, and OnActivated and Update add work around
    /// the base calls.
    /// </summary>
    public class SimpleWordSearchGame : JalviNo
    {
        /// <summary>
        /// Handed to the Dalmelor initializer below as the production Google Play server
        /// application key.
        /// </summary>
        private const string DalmelorAppKey = "YOUR_DALMELOR_APP_KEY";

        /// <summary>
        /// Used twice, by the JalviNo base and by the Dalmelor initializer, so both allow portrait
        /// and either landscape rotation.
        /// </summary>
        private const DisplayOrientation Orientations = DisplayOrientation.Portrait | DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;

        /// <summary>
        /// Registered as LoadType.PreLoad: the loading screen's logos and progress bar parts, which
        /// it draws while the rest loads, plus gamemodel/background0.
        /// </summary>
        private static readonly string[] PreLoadTextures =
        {
            AssetsConsts.Loading.CompanyLogo, AssetsConsts.Loading.LogoLandscape, AssetsConsts.Loading.ProgressBackground,
            AssetsConsts.Loading.ProgressLeft, AssetsConsts.Loading.ProgressMiddle, AssetsConsts.Loading.ProgressRight,
            "gamemodel/background0",
        };

        /// <summary>
        /// Registered with Asset's default load type, like the alphabet letters, fonts and sounds.
        /// </summary>
        private static readonly string[] Textures =
        {
            "mainmenu/newgame", "mainmenu/continue", "mainmenu/settings", "mainmenu/ratebutton", "mainmenu/btn-no-ads",
            "mainmenu/dailyoverlay", "mainmenu/newgameoverlay", "mainmenu/lettercircle",
            "gamemodel/topbar", "gamemodel/lettercircle", "gamemodel/bottombar", "gamemodel/leftbar",
            "gamemodel/top", "gamemodel/hidenstar", "gamemodel/mainmenubutton",
            "fonts/letters", "ads_crosspromo/defaultgrid", "ads_crosspromo/gridglow", "hint/icn-hint", "closebutton", "backbutton",
        };

        /// <summary>
        /// Registered as LoadType.Demand; a screen names the ones it needs with
        /// RegisterDemandAssets, as NewGameDialog does for its dialog and buttons.
        /// </summary>
        private static readonly string[] DemandTextures =
        {
            "dailydialog/dialog", "dailydialog/play", "dailydialog/checkbox", "dailydialog/checkmark", "dailydialog/themeimage",
            "dailydialog/starsoverlay",
            "settings/closebutton", "settings/dialog", "settings/dot", "settings/dotbackground", "settings/toggleon",
            "settings/togleoff", "settings/signinbutton", "settings/resetbutton_narrow", "settings/aboutbutton",
            "settings/dialog_nogplay", "settings/resetbutton", "settings/reviewbutton",
            "confirm/dialog", "confirm/yesbutton", "confirm/nobutton",
            "letters/landscapeletter", "letters/topbar", "letters/progressbar", "letters/progressbackground", "letters/questionmark",
            "gameover/dialog", "gameover/star", "gameover/starbackground", "gameover/winoverlay", "gameover/progressbar",
            "gameover/progressbaroverlay", "gameover/questionbutton", "gameover/startooltip", "gameover/lettertooltip",
            "gameover/newgamebutton", "gameover/adbutton", "gameover/closebutton", "gameover/dailydialog",
            "hint/dialog-hint", "newgame/dialog", "newgame/menubutton", "newgame/resumebutton",
            "ads_crosspromo/dialog_landscape", "ads_crosspromo/dialog_portrait", "ads_crosspromo/arrowleft",
            "ads_crosspromo/arrowright", "ads_crosspromo/playbutton", "ads_popup/dialog",
        };

        /// <summary>
        /// Loaded as BMFont; fonts/effra72ui is also the default of the DrawWrappedString
        /// extension.
        /// </summary>
        private static readonly string[] Fonts =
        {
            "fonts/effra72ui", "fonts/effra100title", "fonts/effra72", "fonts/effra72white", "fonts/effra48white", "fonts/effra30white",
        };

        /// <summary>
        /// Loaded as SoundEffect; sounds/button is the sound the dialog buttons pass to GameButton.
        /// </summary>
        private static readonly string[] Sounds =
        {
            "sounds/button", "sounds/starappear1", "sounds/starappear2", "sounds/starappear3", "sounds/starfall1",
            "sounds/starfall2", "sounds/starfall3", "sounds/unlock", "sounds/wordfound", "sounds/secret", "sounds/gameover",
        };

        public SimpleWordSearchGame()
            : base("SimpleWordSearch", Orientations, Color.White, Color.Black)
        {
            // Every asset key is defined before any component is created, since the components
            // fetch textures, fonts and sounds from AssetHelper by these keys.
            AssetHelper.DefineAssets(this, DefineAssets());

            // The keys given here are the names used later: LoadingScreen moves to "mainMenu", and
            // NewGameDialog finds the game screen as game["gameModel"].
            AddLoadingScreenComponent(new LoadingScreen(this));
            AddDraronorComponent("mainMenu", new MainMenu(this));
            GameModelUI gameModel = new GameModelUI(this);
            AddDraronorComponent("gameModel", gameModel);

            // The game model is registered before the settings load; the saved board itself is
            // restored later by LoadingScreen, once the fonts are loaded.
            AppSettingsManager.RegisterAppSettings(gameModel);
            AppSettingsManager.LoadSettings();
            // Counted once per game construction, and saved at once along with the daily puzzle
            // check.
            AppSettingsManager.AppSettings.Sessions++;
            AppSettingsManager.AppSettings.CheckDailyPuzzle();
            AppSettingsManager.SaveSettings();
            // Builds the key from the saved index: index 0 gives gamemodel/background0, the only
            // background among the preloaded textures.
            SetBackgroundImage("gamemodel/background" + AppSettingsManager.AppSettings.BackgroundStyleIndex);
            LocalReminderReceiver.ScheduleNotification();

            // Each builder call sets one option and FinishInitialization ends the chain; the
            // mediation handler reports to analytics and hands the received config to AdManager.
            DalmelorInitializer.PrepareForInitialization()
                .SetApplicationKeyGooglePlayServerProduction(DalmelorAppKey)
                .SetSupportedOrientations(Orientations)
                .SetLoadAdsPromoGrid()
                .SetLoadAdsPopup()
                .SetAndroidActivity(Game.Activity)
                .SetHandlerNewSessionStarted(() => DraronorAnalytics.Instance.ElbeRex.SessionStarted())
                .SetHandlerMediationLoaded(config =>
                {
                    DraronorAnalytics.Instance.ElbeRex.MediationLoaded();
                    AdManager.Instance.OnNewAdMediationConfigRecieved(config);
                })
                .FinishInitialization();
            // The two lambdas let Dalmelor attach its own handlers to the game's Activated and
            // Deactivated events.
            Dalmelor.FenleRex.SetupDalmelorParamsForGame(h => Activated += h, h => Deactivated += h);
        }

        /// <summary>
        /// Order of the list: preload textures, regular textures, the 26 alphabet letters, demand
        /// textures, fonts, then sounds.
        /// </summary>
        private static List<Asset> DefineAssets()
        {
            var assets = new List<Asset>();
            foreach (string key in PreLoadTextures)
                assets.Add(new Asset(key, typeof(Texture2D), LoadType.PreLoad));
            foreach (string key in Textures)
                assets.Add(new Asset(key, typeof(Texture2D)));
            for (char letter = 'a'; letter <= 'z'; letter++)
                assets.Add(new Asset("alphabet/" + letter, typeof(Texture2D)));
            foreach (string key in DemandTextures)
                assets.Add(new Asset(key, typeof(Texture2D), LoadType.Demand));
            foreach (string key in Fonts)
                assets.Add(new Asset(key, typeof(BMFont)));
            foreach (string key in Sounds)
                assets.Add(new Asset(key, typeof(SoundEffect)));
            return assets;
        }

        protected override void OnActivated(object sender, EventArgs args)
        {
            base.OnActivated(sender, args);
            // Coming back to the game may make the next daily puzzle available.
            AppSettingsManager.AppSettings.CheckDailyPuzzle();
            // Saved at once so a change made by CheckDailyPuzzle is kept.
            AppSettingsManager.SaveSettings();
        }

        protected override void Update(GameTime gameTime)
        {
            // Ads, game services and Dalmelor advance before base.Update runs the components for
            // this frame; Dalmelor takes the elapsed time as seconds.
            AdManager.Instance.Update(gameTime);
            GameServicesHelper.Instance.Update();
            Dalmelor.FenleRex.Update(gameTime.ElapsedGameTime.TotalSeconds);
            base.Update(gameTime);
        }
    }
}
