/*
 * Asks the player to confirm clearing the collected-star count. Yes sets ColectedStars to 0, saves
 * the settings and closes the dialog; No only closes it. The back key also closes it without
 * changing anything. Everything is laid out in a fixed 960-by-960 design space, and the button
 * labels come from localized resource strings.
 */
using Draronor;
using WordSearch.Helpers.MonoStrap;
using Microsoft.Xna.Framework.Graphics;
using MonoStrap;
using Microsoft.Xna.Framework;
using WordSearch.GameModel;

namespace WordSearch.Screens
{
    public class ResetConfirmDialog : JalviNoComponent
    {
        private const int YES_BUTTON = 0;
        private const int NO_BUTTON = 1;

        private GameModelUI GameModel { get { return game["gameModel"] as GameModelUI; } }

        /// <summary>
        /// Square design space; the panel is drawn at its centre, 480,480.
        /// </summary>
        private DrawMode drawMode = new DrawMode(960, 960);

        public ResetConfirmDialog(JalviNo game)
            : base(game)
        {            
        }

        public override void Initialize()
        {
            base.Initialize();

            // The buttons are built in Initialize rather than in the constructor; indices follow
            // array order, matching YES_BUTTON and NO_BUTTON.
            InitializeDrawMode(drawMode, new GameButton[]
            {
                new GameButton(new Vector2(275,590), "confirm/yesbutton", game.GetResourceString("Yes"), "fonts/effra72ui",Color.Black * 0.75f,false, "sounds/button", 1f),
                new GameButton(new Vector2(685,590), "confirm/nobutton", game.GetResourceString("NO"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f),
            });            

            RegisterDemandAssets(
                "confirm/dialog",
                "confirm/yesbutton",
                "confirm/nobutton");
        }
        
        internal override void OnBackButton()
        {
            ChildPopOut();          
        }

        public override void ButtonSelected(int button)
        {
            base.ButtonSelected(button);

            if (button == YES_BUTTON)
            {                
                AppSettingsManager.AppSettings.ColectedStars = 0;                
                // Saving comes before closing, so the zeroed count is written out before the
                // dialog goes away.
                AppSettingsManager.SaveSettings();
                OnBackButton();
            }
            else if (button == NO_BUTTON)
            {                
                OnBackButton();                
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // The panel is drawn first, then the two texts on it, and the buttons last so they sit
            // on top.
            batch.DrawAssetCentered(AssetHelper.GetTexture("confirm/dialog"), new Vector2(480, 480), Color.White);
            batch.DrawWrappedString(game.GetResourceString("ResetConfirmDialog/AreYouSure"),
                new Rectangle(230, 290, 500, 100),
                FontMode.Center,
                VerticalAlign.Center,
                Color.White,
                true,
                AssetHelper.GetBMFont("fonts/effra100title"));

            batch.DrawWrappedString(game.GetResourceString("ResetConfirmDialog/CantUndone"),
                new Rectangle(230, 445, 500, 60),
                FontMode.Center,
                VerticalAlign.Center,
                Color.Black * 0.75f,
                true,
                AssetHelper.GetBMFont("fonts/effra72ui"));

            DrawAllButtons();
        }
    }
}
