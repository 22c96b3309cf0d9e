using System;
using Microsoft.Xna.Framework;
using Draronor;

namespace DalmelorUIHelpers
{
    /// <summary>
    /// The game's cross-promotion dialog: registers its textures and draws the background behind
    /// the cards; AdCrossPromoDialogBase does the rest.
    /// </summary>
    public class AdCrossPromoDialogUI : AdCrossPromoDialogBase
    {
        private const string DIALOG_LANDSCAPE = "ads_crosspromo/dialog_landscape";
        private const string DIALOG_PORTRAIT = "ads_crosspromo/dialog_portrait";
        private const string ARROW_LEFT = "ads_crosspromo/arrowleft";
        private const string ARROW_RIGHT = "ads_crosspromo/arrowright";
        private const string CLOSE_BUTTON = "settings/closebutton";
        private const string PLAY_BUTTON = "ads_crosspromo/playbutton";
        private const string FONT = "fonts/effra72ui";

        private const float DIALOG_SCALE = 1.0f;

        /// <summary>
        /// The base keeps its arguments in this order of buttons: left arrow, right arrow, close,
        /// first for landscape and then for portrait; its draw modes list them as close (0), left
        /// (1), right (2). The arrows sit level with the middle of the promo image, and the close
        /// button in the top-right corner. Cards are 800 px wide in landscape and 500 px in
        /// portrait, a little above the dialog's centre.
        /// </summary>
        public AdCrossPromoDialogUI(JalviNo game)
            : base(game,
                new GameButton(new Vector2(55, 420), ARROW_LEFT, sound: "sounds/button"),
                new GameButton(new Vector2(995, 420), ARROW_RIGHT, sound: "sounds/button"),
                new GameButton(new Vector2(985, 65), CLOSE_BUTTON, sound: "sounds/button", scale: 0.8f),
                new GameButton(new Vector2(35, 475), ARROW_LEFT, sound: "sounds/button", scale: 0.8f),
                new GameButton(new Vector2(565, 475), ARROW_RIGHT, sound: "sounds/button", scale: 0.8f),
                new GameButton(new Vector2(540, 60), CLOSE_BUTTON, sound: "sounds/button", scale: 0.8f),
                new Vector2(0, -30),
                new Vector2(0, -40),
                800f,
                500f,
                DIALOG_LANDSCAPE,
                DIALOG_PORTRAIT,
                DIALOG_SCALE,
                PLAY_BUTTON,
                FONT,
                0.8f,
                0.1f,
                true,
                new Vector2(600, 140),
                0f,
                new Vector2(460, 140),
                0f,
                game.GetResourceString("Crosspromo/NoPromo"),
                Color.White,
                0,
                new Color(0.2f, 0.6f, 0.2f),
                game.GetResourceString("Crosspromo/Loading"),
                Color.Black * 0.75f,
                0)
        {
        }

        /// <summary>
        /// Must register the dialog's textures: the base adds the play button texture to this list
        /// right after this call.
        /// </summary>
        public override void InitializePromo()
        {
            RegisterDemandAssets(
                DIALOG_LANDSCAPE,
                DIALOG_PORTRAIT,
                ARROW_LEFT,
                ARROW_RIGHT,
                CLOSE_BUTTON);
        }

        /// <summary>
        /// The background goes under the cards, centred on the draw mode, whether or not any card
        /// is shown.
        /// </summary>
        public override void PreDrawPromo(bool areAdImagesShown, GameTime gameTime)
        {
            batch.DrawAssetCentered(AssetHelper.GetTexture(_dialogBackgroundTextureCurrent), _dialogBackgroundTexturePosition, DIALOG_SCALE, Color.White);
        }
    }
}
