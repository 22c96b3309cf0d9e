/*
 * Asks the player whether to watch a rewarded video for another daily puzzle, on a 960×960 layout
 * with Yes and No buttons. Every way out ends in one of two places. A fully watched video starts a
 * new daily puzzle. Any other choice or outcome transitions to the main menu. Settings are saved
 * on every button press before the choice is acted on. The back button takes the same route as No.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Draronor;
using Draronor.Advertising;

namespace WordSearch.Screens
{
    public class DailyWatchAdForNewDailyDialog : JalviNoComponent
    {
        readonly int YES_BUTTON;
        readonly int NO_BUTTON = 1;

        DrawMode mainDraw = new DrawMode(960, 960);

        public DailyWatchAdForNewDailyDialog(JalviNo game)
            : base(game)
        {

        }

        public override void Initialize()
        {
            base.Initialize();

            // Both buttons sit at the same height, with Yes on the right at x 685 and No on the
            // left at x 275. No is drawn at a smaller scale.
            InitializeDrawMode(mainDraw, new GameButton[]
            {
                new GameButton(new Vector2(685, 625), "confirm/yesbutton", game.GetResourceString("Yes"),"fonts/effra72ui",Color.Black * 0.75f, scale: 0.9f),
                new GameButton(new Vector2(275, 625), "confirm/nobutton", game.GetResourceString("No"),"fonts/effra72ui", Color.Black * 0.75f, scale: 0.65f)
        });

            RegisterDemandAssets(new[]
            {
                "newgame/dialog",
                "newgame/menubutton",
                "newgame/resumebutton",
                "confirm/yesbutton",
                "confirm/nobutton"
            });
            RegisterDemandAssets(new string[] { "gameover/dailydialog", "gameover/newgamebutton", "gameover/starbackground" });
        }

        public override void OnResize()
        {
            base.OnResize();
        }

        protected override void OnVisibleChanged(object sender, EventArgs args)
        {
            base.OnVisibleChanged(sender, args);

            // This runs on both show and hide, and reports the dialog under its runtime type name.
            DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged(this, GetType().Name);
        }

        internal override void OnBackButton()
        {
            // Back behaves like No: settings are saved and the game transitions to the main menu.
            ButtonSelected(NO_BUTTON);
        }

        protected override GameButtonState GetButtonState(int button)
        {
            return base.GetButtonState(button);
        }

        public override void ButtonSelected(int button)
        {
            base.ButtonSelected(button);
            // This save comes before the branch, so it runs whichever button was pressed.
            GameServicesHelper.Instance.SaveSettings();

            if (button == YES_BUTTON)
            {
                int videoAdIndex = 0;
                // Video index 0 is the same slot the game-over dialog checks before it shows this
                // dialog.
                if (AdManager.Instance.VideoAdController.IsVideoAvailable(videoAdIndex))
                {
                    // The callback runs after playback and receives whether the video was watched
                    // to the end.
                    AdManager.Instance.VideoAdController.PlayVideo(videoAdIndex, bFinished => 
                    {
                        if (bFinished) //Video watched -> new daily puzzle game
                        {
                            // The flags are set and saved before the new board is built, so the
                            // game in progress is recorded as the daily puzzle and the daily offer
                            // is used up.
                            AppSettingsManager.AppSettings.DailyPuzzleAvailable = false;
                            AppSettingsManager.AppSettings.PlayingDailyPuzzle = true;
                            AppSettingsManager.SaveSettings();
                            ((GameModel.GameModelUI)game["gameModel"]).NewGame(new GameCore.BoardGenerators.PrilarenBoardGenerator());
                            // The dialog closes only after the new game exists, so the player
                            // lands on the new board instead of the menu.
                            ChildPopOut();
                        }
                        else //Video cancelled -> back to main menu
                        {
                            ContinueToMainMenu();
                        }
                    }, null);
                }
                else //No video available, back to main menu
                {
                    ContinueToMainMenu();
                }
            }
            else //No, also back to main menu
            {
                ContinueToMainMenu();
            }
        }

        /// <summary>
        /// This is shared by every non-reward path and by the game-over dialog when no video is
        /// available. It starts the transition first, then closes this dialog.
        /// </summary>
        public void ContinueToMainMenu()
        {
            game.StartTransition("mainMenu");
            ChildPopOut();
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            Microsoft.Xna.Framework.Graphics.Texture2D dailyDialog = AssetHelper.GetTexture("newgame/dialog");

            // Centring at (480, 480) places the panel in the middle of the 960×960 layout.
            batch.DrawAssetCentered(dailyDialog, new Vector2(480, 480), Color.White);

            // The 800×180 box leaves 80 px margins on each side and centres the text between y 395
            // and 575, above the buttons at y 625.
            batch.DrawWrappedString(game.GetResourceString("WatchAdForDailyPuzzle"),
                new Rectangle(80, 395, 800, 180),
                FontMode.Center,
                VerticalAlign.Center,
                Color.Black * 0.75f, true, new[] { AssetHelper.GetBMFont("fonts/effra72ui") });

            // Buttons are drawn last so they appear on top of the panel and text.
            DrawAllButtons();
        }
    }
}
