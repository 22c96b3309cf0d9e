/*
 * Asks "start over?" when the player starts a game from the main menu while another one is
 * running, on a 960×960 layout with Yes and No buttons. IsDalyPuzzle tells which game the player
 * asked for: Yes starts the daily puzzle (taking today's offer) or a regular game, in place of the
 * running one, and moves to the game screen. No and the back button only close the dialog.
 */
using System;
using Microsoft.Xna.Framework;
using Draronor;
using GameCore.BoardGenerators;

namespace WordSearch
{
    public class NewGameDialog : JalviNoComponent
    {
        private const int YES_BUTTON = 0;
        private const int NO_BUTTON = 1;

        /// <summary>
        /// Set by the main menu before it shows the dialog: true when the daily puzzle button was
        /// pressed, false for the new game button.
        /// </summary>
        public bool IsDalyPuzzle { get; set; }

        private DrawMode mainDraw = new DrawMode(960, 960);

        public NewGameDialog(JalviNo game)
            : base(game)
        {
        }

        private GameModel.GameModelUI GameModelUI
        {
            get { return game["gameModel"] as GameModel.GameModelUI; }
        }

        public override void Initialize()
        {
            base.Initialize();

            // Yes on the right at x 685 and No on the left at x 275, as in the other dialogs drawn
            // on newgame/dialog.
            InitializeDrawMode(mainDraw, new GameButton[]
            {
                new GameButton(new Vector2(685, 625), "confirm/yesbutton", game.GetResourceString("Yes"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(275, 625), "confirm/nobutton", game.GetResourceString("No"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 0.65f)
            });

            RegisterDemandAssets(
                "newgame/dialog",
                "confirm/yesbutton",
                "confirm/nobutton");
        }

        protected override void OnVisibleChanged(object sender, EventArgs args)
        {
            base.OnVisibleChanged(sender, args);

            DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged(this, GetType().Name);
        }

        internal override void OnBackButton()
        {
            ButtonSelected(NO_BUTTON);
        }

        public override void ButtonSelected(int button)
        {
            base.ButtonSelected(button);

            if (button == YES_BUTTON)
            {
                if (IsDalyPuzzle)
                {
                    // As the menu's own daily start: the offer is used up and saved before the
                    // board is built.
                    AppSettingsManager.AppSettings.DailyPuzzleAvailable = false;
                    AppSettingsManager.AppSettings.PlayingDailyPuzzle = true;
                    AppSettingsManager.SaveSettings();
                }
                else
                {
                    AppSettingsManager.AppSettings.PlayingDailyPuzzle = false;
                }

                GameModelUI.NewGame(new PrilarenBoardGenerator());
                game.StartTransition("gameModel");
                ChildPopOut();
            }
            else if (button == NO_BUTTON)
            {
                ChildPopOut();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            batch.DrawAssetCentered(AssetHelper.GetTexture("newgame/dialog"), new Vector2(480, 480), Color.White);

            // Title above, the warning below it, both between the panel's top and the buttons at
            // y 625.
            batch.DrawWrappedString(game.GetResourceString("NewGame/AreYouSure"),
                new Rectangle(80, 280, 800, 100),
                FontMode.Center,
                VerticalAlign.Center,
                Color.White,
                true,
                AssetHelper.GetBMFont("fonts/effra100title"));

            batch.DrawWrappedString(game.GetResourceString("NewGame/Progress"),
                new Rectangle(80, 400, 800, 160),
                FontMode.Center,
                VerticalAlign.Center,
                Color.Black * 0.75f,
                true,
                AssetHelper.GetBMFont("fonts/effra72ui"));

            DrawAllButtons();
        }
    }
}
