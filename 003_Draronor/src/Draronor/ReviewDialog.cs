/*
 * "Rate the game" prompt shown over the game-over dialog. Rate opens the store page, remembers
 * that the player reviewed (so the prompt never comes back) and reports the click; Later or Back
 * only closes it. Either way the parent dialog closes too, since the player already chose a new
 * game there.
 */
using System;
using Microsoft.Xna.Framework;

namespace Draronor
{
    public class ReviewDialog : JalviNoComponent
    {
        private const int RATE_BUTTON = 0;
        private const int LATER_BUTTON = 1;

        private DrawMode drawMode = new DrawMode(960, 960);

        public ReviewDialog(JalviNo game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            InitializeDrawMode(drawMode,
                new GameButton(new Vector2(275, 590), "confirm/yesbutton", game.GetResourceString("Review/Rate"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f),
                new GameButton(new Vector2(685, 590), "confirm/nobutton", game.GetResourceString("Review/Later"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f));

            RegisterDemandAssets(
                "confirm/dialog",
                "confirm/yesbutton",
                "confirm/nobutton");
        }

        protected override void OnVisibleChanged(object sender, EventArgs args)
        {
            base.OnVisibleChanged(sender, args);

            DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged(this, GetType().Name);
            DraronorAnalytics.Instance.Review.ReviewGameDialogImpression(this);
        }

        internal override void OnBackButton()
        {
            JalviNoComponent parent = Parent;
            ChildPopOut();
            parent.ChildPopOut();
        }

        public override void ButtonSelected(int button)
        {
            base.ButtonSelected(button);

            if (button == RATE_BUTTON)
            {
                JalviNo.PlatformHelper.Review();
                AppSettingsManager.AppSettings.ReviewedGameAlready = true;
                AppSettingsManager.SaveSettings();
                DraronorAnalytics.Instance.Review.ReviewGameDialogClicked();
                OnBackButton();
            }
            else if (button == LATER_BUTTON)
            {
                OnBackButton();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            batch.DrawAssetCentered(AssetHelper.GetTexture("confirm/dialog"), new Vector2(480, 480), Color.White);
            batch.DrawWrappedString(game.GetResourceString("Review/Title"),
                new Rectangle(230, 290, 500, 100),
                FontMode.Center,
                VerticalAlign.Center,
                Color.White,
                true,
                AssetHelper.GetBMFont("fonts/effra100title"));

            batch.DrawWrappedString(game.GetResourceString("Review/Content"),
                new Rectangle(230, 425, 500, 90),
                FontMode.Center,
                VerticalAlign.Center,
                Color.Black * 0.75f,
                true,
                AssetHelper.GetBMFont("fonts/effra72ui"));

            DrawAllButtons();
        }
    }
}
