/*
 * Shows the daily puzzle congratulation dialog, where five stars pop in with a staggered scale
 * animation and five points are awarded on exit. Stars are rebuilt at zero scale each time the
 * dialog becomes visible. Tweener, advanced from Update, grows them toward their final size, and
 * Draw paints them over fixed background slots. Continue or back saves the score, closes this
 * dialog, and then shows the watch-ad dialog from the game model. If no video is available, it
 * goes straight to the main menu through that dialog instead. Draw reads the star nodes, so the
 * dialog must have become visible before it is drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoStrap.UI;
using System;
using WordSearch.GameModel;
using WordSearch.Helpers.MonoStrap.UI.View;
using Draronor;
using MonoStrap.MonoStrap.Extension;

namespace WordSearch.Screens
{
    /// <summary>
    /// Displays the daily puzzle game over dialog with animated stars.
    /// </summary>
    public class DailyGameOverDialog : JalviNoComponent
    {
        /// <summary>
        /// These are the points passed to SaveScore once the dialog is dismissed.
        /// </summary>
        public const int SCORE_TO_ADD = 5;
        public static TimeSpan THREE_STAR_TIME = TimeSpan.FromMinutes(10);

        readonly int NEXT_BUTTON;

        /// <summary>
        /// The stars are recreated on every show, so a later show restarts the animation from zero.
        /// </summary>
        SpriteNode firstStar;
        SpriteNode secondStar;
        SpriteNode thirdStar;
        SpriteNode fourthStar;
        SpriteNode fifthStar;

        /// <summary>
        /// The five positions are 150 px apart and centred on x 480, the layout's middle. Draw
        /// reuses them for the star backgrounds so each star lands on its slot.
        /// </summary>
        Vector2 firstStarPos = new Vector2(180, 600);
        Vector2 secondStarPos = new Vector2(330, 600);
        Vector2 thirdStarPos = new Vector2(480, 600);
        Vector2 fourthStarPos = new Vector2(630, 600);
        Vector2 fifthStarPos = new Vector2(780, 600);

        DrawMode mainDraw = new DrawMode(960, 960);

        public DailyGameOverDialog(JalviNo game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // The Continue button is the only button and sits at the bottom centre, at (480, 845).
            InitializeDrawMode(mainDraw, new GameButton[]
            {
                new GameButton(new Vector2(480, 845), "gameover/newgamebutton", game.GetResourceString("MainMenu/Continue"),"fonts/effra72ui", Color.Black, scale: 0.85f, al:-1),
        });

            RegisterDemandAssets(new[]
            {
                "gameover/dailydialog",
                "gameover/star",
                "gameover/newgamebutton",
                "gameover/starbackground"                
            });
        }

        public override void OnResize()
        {
            base.OnResize();
        }

        protected override void OnVisibleChanged(object sender, EventArgs args)
        {
            base.OnVisibleChanged(sender, args);

            // New stars are built only when the dialog is shown, so hiding it leaves the existing
            // nodes in place.
            if (Visible)
            {
                firstStar = new SpriteNode("gameover/star") { Position = firstStarPos };
                secondStar = new SpriteNode("gameover/star") { Position = secondStarPos };
                thirdStar = new SpriteNode("gameover/star") { Position = thirdStarPos };
                fourthStar = new SpriteNode("gameover/star") { Position = fourthStarPos };
                fifthStar = new SpriteNode("gameover/star") { Position = fifthStarPos };

                // A zero scale keeps each star invisible until its tween grows it.
                firstStar.Scale = new Vector2(0);
                secondStar.Scale = new Vector2(0);
                thirdStar.Scale = new Vector2(0);
                fourthStar.Scale = new Vector2(0);
                fifthStar.Scale = new Vector2(0);

                // The delays run 0, 0.15, 0.3, 0.15, 0, so the outer stars pop first and the
                // centre one last.
                createStarAnimation(firstStar, 0);
                createStarAnimation(secondStar, 0.15f);
                createStarAnimation(thirdStar, 0.3f);
                createStarAnimation(fourthStar, 0.15f);
                createStarAnimation(fifthStar, 0);
            }

            DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged(this, GetType().Name);
        }

        private void createStarAnimation(SpriteNode star, float delay)
        {
            // The delay both postpones the tween and enlarges the overshoot. The centre star waits
            // 0.3 s, grows to 1.4 by 0.45 s, then settles to 1 by 0.5 s. The outer stars reach 1.1
            // at 0.15 s and settle to 1 at 0.2 s.
            Tweener.Scale(star, new Vector2(1.1f + delay), 0.15f).SetDelay(delay).SetTweenType(TweenType.EaseInQuad)
                .OnComplete += () =>
                {
                    // Chaining on OnComplete makes the shrink back to full size start only after
                    // the overshoot ends.
                    Tweener.Scale(star, new Vector2(1), 0.05f).SetTweenType(TweenType.EaseOutQuad);
                };
        }
        internal override void OnBackButton()
        {
            // Back acts like Continue, so leaving the dialog always awards the score.
            ButtonSelected(NEXT_BUTTON);
        }
        protected override GameButtonState GetButtonState(int button)
        {
            // Continue is always clickable, whatever the base state would report.
            if (button == NEXT_BUTTON)
                return GameButtonState.ClickableNormal;

            return base.GetButtonState(button);
        }

        public override void ButtonSelected(int button)
        {
            base.ButtonSelected(button);

            // The score is saved before the dialog closes and before the next dialog is chosen.
            ProcessGameEnd();

            ChildPopOut();
            DailyWatchAdForNewDailyDialog watchAdDialog = ((GameModelUI)game["gameModel"]).dialogWatchAdForAnotherDailyPuzzle;
            int videoAdIndex = 0;
            // This checks the same video slot the watch-ad dialog plays. If no video is ready, the
            // offer is skipped and the player goes straight to the main menu.
            if (Draronor.Advertising.AdManager.Instance.VideoAdController.IsVideoAvailable(videoAdIndex))
            {
                watchAdDialog.ChildFadeIn();
            }
            else
            {
                watchAdDialog.ContinueToMainMenu();
            }
        }

        private void ProcessGameEnd()
        {
            game.GetGameModel<GameModelUI>().SaveScore(SCORE_TO_ADD, 0);

            // IsFirstGameOverRun is cleared only once IsFirstGameRun is already false. During the
            // first run it keeps its value.
            if (!AppSettingsManager.AppSettings.IsFirstGameRun)
            {
                AppSettingsManager.AppSettings.IsFirstGameOverRun = false;
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Star animations advance only through this call, so they progress only while this
            // component is updating.
            Tweener.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            var header = AssetHelper.GetTexture("gameover/dailydialog");
            batch.DrawAssetCentered(header, new Vector2(480, 480), Color.White);

            // The title is drawn in white with the larger title font, in a band at the top of the
            // panel.
            batch.DrawWrappedString(game.GetResourceString("GameModel/Congratulations"),
                    new Rectangle(130, 100, 700, 120),
                    FontMode.Center,
                    VerticalAlign.Center,
                    Color.White, true, new[] { AssetHelper.GetBMFont("fonts/effra100title") });

            // This box and the next are 700 wide from x 130, leaving equal margins on a 960
            // layout. They are stacked 80 px apart.
            batch.DrawWrappedString(game.GetResourceString("DailyPuzzle/GameOver1"),
                new Rectangle(130, 310, 700, 100),
                FontMode.Center,
                VerticalAlign.Center,
                Color.Black,
                true, new[] { AssetHelper.GetBMFont("fonts/effra72ui") });

            batch.DrawWrappedString(game.GetResourceString("DailyPuzzle/GameOver2"),
                new Rectangle(130, 390, 700, 100),
                FontMode.Center,
                VerticalAlign.Center,
                Color.Black,
                true, new[] { AssetHelper.GetBMFont("fonts/effra72ui") });

            //Draw 5 star background
            batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), firstStarPos, Color.White);
            // The backgrounds are drawn before the stars so each growing star covers its slot.
            batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), secondStarPos, Color.White);
            batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), thirdStarPos, Color.White);
            batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), fourthStarPos, Color.White);
            batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), fifthStarPos, Color.White);
            //Draw animated stars
            firstStar.Draw(batch);
            secondStar.Draw(batch);
            thirdStar.Draw(batch);
            fourthStar.Draw(batch);
            fifthStar.Draw(batch);

            // The Continue button is drawn last, above the stars and text.
            DrawAllButtons();
        }
    }
}
