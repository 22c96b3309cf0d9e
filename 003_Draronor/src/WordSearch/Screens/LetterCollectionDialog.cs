/*
 * Shows the player's letter collection as a screen-sized dialog: an alphabet grid where letters
 * unlock as the collected-star level rises, and a progress bar toward the next letter. Draw picks
 * a portrait or landscape layout each frame; both read the star count from AppSettingsManager and
 * turn it into a level through LevelManager. The first five letter tiles also hide invisible
 * buttons, and restoreCounter follows presses on them. Pressing them in one set order calls
 * EnterRestoreCode. HandlePromoCode checks a numeric code and, when it passes, overwrites the star
 * count.
 */
using System;
using Draronor;
using WordSearch.Helpers.MonoStrap;
using WordSearch.Helpers.MonoStrap.Extension;
using Microsoft.Xna.Framework.Graphics;
using MonoStrap;
using Microsoft.Xna.Framework;
using Draronor.ScreenParticles;
using MonoStrap.Logger;
using System.Linq;
using MonoStrap.MonoStrap.Extension;

namespace WordSearch.Screens
{
    public class LetterCollectionDialog : JalviNoComponent
    {
        /// <summary>
        /// Button indices follow the order of each array passed to InitializeDrawMode: index 0 is
        /// the close button and 1 to 5 are the five hidden tile buttons, left to right.
        /// </summary>
        private const int CLOSE_BUTTON      = 0;
        private const int FIRST_RESTORE_BUTTON = 1;
        private const int LAST_RESTORE_BUTTON = 5;

        /// <summary>
        /// How many steps of the hidden button sequence are done so far (0 to 4); any wrong press
        /// sets it back to 0.
        /// </summary>
        private int restoreCounter;

        /// <summary>
        /// Design sizes for each orientation; every hard-coded position in this class is in the
        /// coordinates of one of these.
        /// </summary>
        private DrawMode landscapeDraw = new DrawMode(1600, 960);
        private DrawMode potraitDraw = new DrawMode(960, 1600);

        public LetterCollectionDialog(JalviNo game)
            : base(game)
        {
            // Both arrays must keep the same order so that button indices mean the same thing in
            // either orientation; the hidden buttons sit over the first row of letter tiles at the
            // 0.9 tile scale.
            InitializeDrawMode(landscapeDraw, new GameButton[]
            {
                new GameButton(new Vector2(1530,65), "settings/closebutton", null, null, null, false, "sounds/button", 0.75f),

                new GameButton(new Vector2(200, 290), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(400, 290), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(600, 290), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(800, 290), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(1000, 290), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
            });

            InitializeDrawMode(potraitDraw, new GameButton[]
            {
                new GameButton(new Vector2(890,65), "settings/closebutton", null, null, null, false, "sounds/button", 0.75f),

                new GameButton(new Vector2(80, 340), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(280, 340), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(480, 340), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(680, 340), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
                new GameButton(new Vector2(880, 340), "letters/landscapeletter", null, null, null, false, "sounds/button", 0.9f),
            });

            RegisterDemandAssets(
                "letters/landscapeletter",
                "letters/topbar",
                "letters/progressbar",
                "letters/progressbackground",
                "letters/questionmark",
                "settings/closebutton"
                );
        }

        protected override void OnVisibleChanged(object sender, EventArgs args)
        {
            base.OnVisibleChanged(sender, args);

            if (Visible)
            {
                // A new showing always starts the hidden sequence from scratch, so a half-entered
                // sequence does not carry over between openings.
                restoreCounter = 0;
            }

            // Runs on every visibility change, both show and hide, so analytics sees both opening
            // and closing.
            DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged(this, GetType().Name);
        }

        public override void OnResize()
        {
            base.OnResize();

            // Only the close button is moved to the tight top edge on resize; the hidden tile
            // buttons keep their constructor positions.
            landscapeDraw.Buttons[0].Center = new Vector2(1530, 65).SnapToTightTopDrawMode(landscapeDraw);
            potraitDraw.Buttons[0].Center = new Vector2(890, 65).SnapToTightTopDrawMode(potraitDraw);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        internal override void OnBackButton()
        {
            // The close button also goes through here, so the back key and the close button both
            // close the dialog in the same way.
            ChildPopOut();            
        }

        /// <summary>
        /// The five tile buttons still take clicks but are not drawn; only the close button is
        /// drawn normally.
        /// </summary>
        protected override GameButtonState GetButtonState(int button)
        {
            //ugly but anything else is more time consuming
            if (button >= FIRST_RESTORE_BUTTON && button <= LAST_RESTORE_BUTTON)
            {
                return GameButtonState.ClickableInvisible;
            }

            return GameButtonState.ClickableNormal;
        }

        /// <summary>
        /// The base handler runs first (the buttons are built with a click sound); then index 0
        /// closes and indices 1 to 5 advance or reset the hidden sequence.
        /// </summary>
        public override void ButtonSelected(int button)
        {
            base.ButtonSelected(button);

            if (button == CLOSE_BUTTON)
            {
                OnBackButton();
            }
            else
            {
                //check for restore.
                if (button >= FIRST_RESTORE_BUTTON && button <= LAST_RESTORE_BUTTON)
                {
                    // Case k is button k+1. The only order that completes is buttons 1, 5, 2, 4,
                    // 3: counter 0→1 on button 1, 1→2 on button 5, 2→3 on button 2, 3→4 on button
                    // 4, then button 3 at 4 finishes. Example: 1, 5, 5 gives 1, 2, then 0.
                    switch(button - 1)
                    {
                        // Button 1 starts the sequence only from 0; pressing it mid-sequence
                        // resets to 0 rather than restarting at 1, so after 1, 1 the counter is 0.
                        case 0:
                            if (restoreCounter == 0)
                            {
                                restoreCounter++;
                            }
                            else
                            {
                                restoreCounter = 0;
                            }
                            break;

                        // Third step: button 2 is accepted only right after buttons 1 and 5.
                        case 1:
                            if (restoreCounter == 2)
                            {
                                restoreCounter++;
                            }
                            else
                            {
                                restoreCounter = 0;
                            }
                            break;

                        case 2:
                            if (restoreCounter == 4)
                            {
                                restoreCounter = 0;
                                // The counter is cleared before the call, so the next press starts
                                // a fresh sequence.
                                EnterRestoreCode();
                            }
                            else
                            {
                                restoreCounter = 0;
                            }
                            break;

                        // Fourth step: button 4 is accepted only when the counter is 3.
                        case 3:
                            if (restoreCounter == 3)
                            {
                                restoreCounter++;
                            }
                            else
                            {
                                restoreCounter = 0;
                            }
                            break;

                        // Second step: button 5 is accepted only right after button 1.
                        case 4:
                            if (restoreCounter == 1)
                            {
                                restoreCounter++;
                            }
                            else
                            {
                                restoreCounter = 0;
                            }
                            break;
                    }
                }
            }
        }

        public void ProcessRestoreCode()
        {
        }

        public void EnterRestoreCode()
        {
        }

        //input ulong from restore code
        //returns a bool whether the code is valid
        //if it is, it will override the application stars amount, so make sure to verify that the amount is greater than the current value.
        public bool HandlePromoCode(ulong input)
        {
            // The last three decimal digits are the check value and the rest carry the star count,
            // recovered by integer division. Example: 1787123 gives C = 123, BtE = 1787, B = 1; 1
            // * 439 % 757 = 439, not 123, so it returns false.
            ulong C = input % 1000;
            ulong BtE = input / 1000;

            // Integer division drops the remainder, so inputs whose upper digits differ by less
            // than 1787 give the same B.
            ulong B = BtE / 1787;

            // The left side is always 0 to 756, so any input whose last three digits are 757 to
            // 999 always fails.
            if (((B * 439) % 757) == C)
            {
                // The stored value is replaced, not added to, and nothing here saves settings or
                // compares with the current count.
                AppSettingsManager.AppSettings.ColectedStars = (int)B;
                return true;
            }
            else
            {
                return false;
            }
            
        }
        

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // The orientation is tested against the landscape draw mode each frame, so rotating
            // switches layouts without extra state.
            if (this.IsLandscapeMode(landscapeDraw))
            {
                DrawLandscape();
            }
            else
            {
                DrawPortrait();
            }            

            // Buttons are drawn after the grid so the close button stays on top; the hidden tile
            // buttons draw nothing.
            DrawAllButtons();
        }

        private void DrawPortrait()
        {
            var bgTexture = AssetHelper.GetTexture("gamemodel/background0");
            // The scale works out to 1 + window size / texture size on each axis. Example: a
            // 1920-wide window and a 960-wide texture give 3, so the centred background covers the
            // window however it is padded.
            float xchange = (float)(Math.Abs(game.Window.ClientBounds.Width) + bgTexture.Width) / (float)bgTexture.Width;
            float ychange = (float)(Math.Abs(game.Window.ClientBounds.Height) + bgTexture.Height) / (float)bgTexture.Height;

            batch.DrawAssetCentered(AssetHelper.GetTexture("gamemodel/background0"),
                new Vector2(480, 800),
                Color.White,
                new Vector2(xchange, ychange),
                0f);

            var help = AssetHelper.GetTexture("letters/topbar");

            // The width scale adds twice the draw mode's padding to the bar's own width, so the
            // bar can reach into the side padding on both sides.
            float mod = (Math.Abs(potraitDraw.PaddingWidth * 2) + help.Width) / help.Width;

            batch.Draw(help, new Vector2(0, 0).SnapToLeftTopDrawMode(potraitDraw), null, Color.White, 0f, Vector2.Zero, new Vector2(mod, 1), SpriteEffects.None, 0);            

            batch.DrawWrappedString(game.GetResourceString("Letters/YourLettersCollection"),
                new Rectangle(80, 30, 740, 100).SnapToTopDrawMode(potraitDraw),
                FontMode.Center,
                VerticalAlign.Center,
                Color.White,
                true,
                AssetHelper.GetBMFont("fonts/effra100title"));
            
            // The level is clamped to 0 to 26 because it decides how many of the 26 tiles are
            // revealed.
            int level = LevelManager.GetLevelFromScore(AppSettingsManager.AppSettings.ColectedStars);
            level = MathHelper.Clamp(level, 0, 26);
            int counter = 0;

            DrawProgressBar(new Vector2(27, 165).SnapToTopDrawMode(potraitDraw));
            float cursize = 0.75f;
            Vector2 offset = new Vector2(0, 5);
            // Portrait grid: four rows of 5 and two rows of 3, 26 tiles in all; counter runs 0 to
            // 25 across every row and picks the letter.
            for (int i = 0; i < 5; i++)//row 1
            {
                Vector2 pos = new Vector2(100 + (190 * i), 340);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                // Tile at counter is revealed when counter >= 26 - level, so letters unlock from
                // the end of the alphabet. Example: level 3 shows x, y and z; level 26 shows every
                // letter; level 0 shows only question marks.
                if (26 - counter <= level)
                {
                    // 97 is 'a' in ASCII, so counter 0 to 25 loads textures "alphabet/a" to
                    // "alphabet/z".
                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }

                counter++;

            }

            for (int i = 0; i < 5; i++)//row 2
            {
                Vector2 pos = new Vector2(100 + (190 * i), 550);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }

                counter++;
            }

            for (int i = 0; i < 5; i++)//row 3
            {
                Vector2 pos = new Vector2(100 + (190 * i), 760);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                counter++;
            }

            for (int i = 0; i < 5; i++)//row 4
            {
                Vector2 pos = new Vector2(100 + (190 * i), 970);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                counter++;
            }

            // The three-tile rows start at 290 so their middle tile is at 480, the centre of the
            // 960-wide portrait layout.
            for (int i = 0; i < 3; i++)//row 5
            {
                Vector2 pos = new Vector2(290 + (190 * i), 1180);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                counter++;
            }

            for (int i = 0; i < 3; i++)//row 6
            {
                Vector2 pos = new Vector2(290 + (190 * i), 1395);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                counter++;
            }
        }

        private void DrawLandscape()
        {
            var bgTexture = AssetHelper.GetTexture("gamemodel/background0");
            float xchange = (float)(Math.Abs(game.Window.ClientBounds.Width) + bgTexture.Width) / (float)bgTexture.Width;
            float ychange = (float)(Math.Abs(game.Window.ClientBounds.Height) + bgTexture.Height) / (float)bgTexture.Height;

            batch.DrawAssetCentered(AssetHelper.GetTexture("gamemodel/background0"),
                new Vector2(800, 480),
                Color.White,
                new Vector2(xchange, ychange),
                0f);

            var help = AssetHelper.GetTexture("letters/topbar");

            float mod = (Math.Abs(landscapeDraw.PaddingWidth * 2) + help.Width) / help.Width;

            batch.Draw(help, new Vector2(0, 0).SnapToLeftTopDrawMode(landscapeDraw), null, Color.White, 0f, Vector2.Zero, new Vector2(mod, 1), SpriteEffects.None, 0);

            batch.DrawWrappedString(game.GetResourceString("Letters/YourLettersCollection"),
                new Rectangle(400, 30, 800, 100).SnapToTopDrawMode(landscapeDraw),
                FontMode.Center,
                VerticalAlign.Center,
                Color.White,
                true,
                AssetHelper.GetBMFont("fonts/effra100title"));

            int level = LevelManager.GetLevelFromScore(AppSettingsManager.AppSettings.ColectedStars);
            level = MathHelper.Clamp(level, 0, 26);
            int counter = 0;

            DrawProgressBar(new Vector2(384, 150).SnapToTopDrawMode(landscapeDraw));
            // The landscape layout draws the letters slightly larger (0.8 against 0.75 in
            // portrait); tiles keep the same 0.9 scale.
            float cursize = 0.8f;
            Vector2 offset = new Vector2(0, 5);
            // Landscape grid: rows of 7, 8, 6 and 5 tiles, 26 in all; each row's start x keeps it
            // centred on 800, half the 1600 width.
            for (int i = 0; i < 7; i++)//row 1
            {
                Vector2 pos = new Vector2(200 + (200 * i), 290);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }

                counter++;

            }

            for (int i = 0; i < 8; i++)//row 2
            {
                Vector2 pos = new Vector2(100 + (200 * i), 490);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }

                counter++;
            }

            for (int i = 0; i < 6; i++)//row 3
            {
                Vector2 pos = new Vector2(300 + (200 * i), 690);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                counter++;
            }

            for (int i = 0; i < 5; i++)//row 4
            {
                Vector2 pos = new Vector2(400 + (200 * i), 870);
                batch.DrawAssetCentered(AssetHelper.GetTexture("letters/landscapeletter"),
                    pos,
                    Color.White,
                    0.9f,
                    0);

                if (26 - counter <= level)
                {

                    batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + counter)).ToString()),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                else
                {
                    batch.DrawAssetCentered(AssetHelper.GetTexture("letters/questionmark"),
                        pos + offset,
                        Color.White,
                        cursize,
                        0);
                }
                counter++;
            }
        }

        /// <summary>
        /// Draws the bar for progress from the current level's starting score toward the next
        /// level's score, with a circle at the fill edge showing the next letter. The background,
        /// fill, circle and letter are drawn only when LevelManager.CanUpdateLevel accepts the next
        /// score.
        /// </summary>
        private void DrawProgressBar(Vector2 pos)
        {
            int startScore = LevelManager.GetCurrentLevelDownScore(AppSettingsManager.AppSettings.ColectedStars);
            // The span between this level's start score and the next level's score; it is the
            // denominator of the fill fraction below.
            int endingScoreFromStart = LevelManager.GetScoreForNextLevel(AppSettingsManager.AppSettings.ColectedStars) - startScore;

            bool drawProgress = LevelManager.CanUpdateLevel(LevelManager.GetScoreForNextLevel(AppSettingsManager.AppSettings.ColectedStars));
            if (drawProgress)
            {
                var progressTexture = AssetHelper.GetTexture("letters/progressbar");

                batch.Draw(AssetHelper.GetTexture("letters/progressbackground"),
                    pos,
                     null,
                    Color.White);

                //draw current bar progress;
                int progressWidth = (int)MathHelper.Clamp(progressTexture.Bounds.Width * (((float)AppSettingsManager.AppSettings.ColectedStars - (float)startScore) / (float)endingScoreFromStart), 0, progressTexture.Bounds.Width);
                // The fill fraction is (stars - start) / span, clamped to the texture width, and
                // the source rectangle crops the bar to that width. Example: start 100, next 200,
                // 150 stars and a 400-pixel bar give 0.5 and 200 pixels.
                batch.Draw(progressTexture,
                    pos + new Vector2(5, -2),
                    new Rectangle(0, 0, progressWidth, progressTexture.Bounds.Height),
                    Color.White);

                //draw circle after bar
                int circlePos = (int)MathHelper.Clamp((progressTexture.Bounds.Width - 20) * (((float)AppSettingsManager.AppSettings.ColectedStars - (float)startScore) / (float)endingScoreFromStart), 0, progressTexture.Bounds.Width);
                // The circle uses the bar width minus 20 for the same fraction (190 pixels in the
                // example) so it stays inside the bar. The letter inside is 'a' + 25 - L for L =
                // GetLevelFromScore(startScore): index 25 - L, which the grid's rule reveals at
                // level L + 1.
                batch.DrawAssetCentered(AssetHelper.GetTexture("gamemodel/lettercircle"),
                    pos + new Vector2(circlePos, 18),
                    Color.White,
                    0.5f,
                    0);

                //draw level letter in circle
                batch.DrawAssetCentered(AssetHelper.GetTexture("alphabet/" + ((char)(97 + 25 - LevelManager.GetLevelFromScore(startScore))).ToString()),
                    pos + new Vector2(circlePos, 18),
                    Color.White,
                    0.35f,
                    0);
            }            
        }
    }
}
