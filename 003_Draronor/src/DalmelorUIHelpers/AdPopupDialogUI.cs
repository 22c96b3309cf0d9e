using System;
using System.IO;
using System.Json;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draronor;
using Dalmelor;

namespace DalmelorUIHelpers
{
    /// <summary>
    /// The ad server's popup (image, title, subtitle, Yes/No) over the game screen. Yes opens the
    /// promoted game in the store; No and Back close it.
    /// </summary>
    public class AdPopupDialogUI : JalviNoComponent
    {
        private const int YES_BUTTON = 0;
        private const int NO_BUTTON = 1;

        private const string DIALOG_TEXTURE = "ads_popup/dialog";

        /// <summary>
        /// The popup image is scaled to fit this box, keeping its aspect, and centred in it.
        /// </summary>
        private static readonly Rectangle IMAGE_BOX = new Rectangle(130, 200, 700, 400);

        private DrawMode mainDraw = new DrawMode(960, 960);

        private PopupResult popup;
        private Texture2D popupImage;

        private string titleText;
        private Color titleColor;
        private string subtitleText;
        private Color subtitleColor;

        public AdPopupDialogUI(JalviNo game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            InitializeDrawMode(mainDraw, new GameButton[]
            {
                new GameButton(new Vector2(685, 800), "confirm/yesbutton", game.GetResourceString("Yes"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f),
                new GameButton(new Vector2(275, 800), "confirm/nobutton", game.GetResourceString("No"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f)
            });

            RegisterDemandAssets(
                DIALOG_TEXTURE,
                "confirm/yesbutton",
                "confirm/nobutton");
        }

        /// <summary>
        /// Shows the popup Dalmelor has due, if any, unless this or another dialog of the parent is
        /// already open. A popup whose image cannot be decoded is dropped from the cache instead.
        /// </summary>
        public void CheckIfPopupShouldBeShown(GameTime gameTime)
        {
            if (Visible || Parent == null || Parent.ActiveChild != null)
            {
                return;
            }

            PopupResult result = DalmelorPopupLib.CheckIfPopupShouldBeShown();
            if (result == null)
            {
                return;
            }

            Texture2D image;
            try
            {
                image = Texture2D.FromStream(game.GraphicsDevice, new MemoryStream(result.imageBytes));
            }
            catch (Exception)
            {
                DalmelorPopupLib.InvalidatePopupImage(result);
                return;
            }

            if (popupImage != null)
            {
                popupImage.Dispose();
            }
            popupImage = image;
            popup = result;

            titleText = ReadText(popup.titleTextData, "");
            titleColor = ReadColor(popup.titleTextData, Color.White);
            subtitleText = ReadText(popup.subtitleTextData, "");
            subtitleColor = ReadColor(popup.subtitleTextData, Color.Black * 0.75f);

            mainDraw.Buttons[YES_BUTTON].Caption = ReadText(popup.yesButtonData, game.GetResourceString("Yes"));
            mainDraw.Buttons[YES_BUTTON].CaptionColor = ReadColor(popup.yesButtonData, Color.Black * 0.75f);
            mainDraw.Buttons[NO_BUTTON].Caption = ReadText(popup.noButtonData, game.GetResourceString("No"));
            mainDraw.Buttons[NO_BUTTON].CaptionColor = ReadColor(popup.noButtonData, Color.Black * 0.75f);

            ChildPopIn();

            DalmelorPopupLib.MarkThatPopupHasBeenShown(popup);
            DraronorAnalytics.Instance.Popups.Impressions(popup.marketId, popup.id.ToString());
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
                DraronorAnalytics.Instance.Popups.Click(popup.marketId, popup.id.ToString());
                DalmelorPopupLib.DoPopupClick(popup);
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

            if (popupImage == null)
            {
                return;
            }

            batch.DrawAssetCentered(AssetHelper.GetTexture(DIALOG_TEXTURE), new Vector2(480, 480), Color.White);

            batch.DrawWrappedString(titleText, new Rectangle(100, 80, 760, 100), FontMode.Center, VerticalAlign.Center,
                titleColor, true, AssetHelper.GetBMFont("fonts/effra100title"));

            // Fit: a 1400x700 image in the 700x400 box is drawn at scale 0.5, 700x350.
            float scale = Math.Min((float)IMAGE_BOX.Width / popupImage.Width, (float)IMAGE_BOX.Height / popupImage.Height);
            int width = (int)(popupImage.Width * scale);
            int height = (int)(popupImage.Height * scale);
            batch.Draw(popupImage, new Rectangle(IMAGE_BOX.Center.X - width / 2, IMAGE_BOX.Center.Y - height / 2, width, height), Color.White);

            batch.DrawWrappedString(subtitleText, new Rectangle(100, 610, 760, 110), FontMode.Center, VerticalAlign.Center,
                subtitleColor, true, AssetHelper.GetBMFont("fonts/effra72ui"));

            DrawAllButtons();
        }

        /// <summary>
        /// The "text" of a JSON object such as {"text":"Play now!","textColor":"#ffffff"}; the
        /// fallback when the data is missing or has no text.
        /// </summary>
        private static string ReadText(JsonValue data, string fallback)
        {
            try
            {
                return JsonHelpers.ReadNullableStringFromJsonObject(JsonHelpers.ReadObjectFromValue(data), "text") ?? fallback;
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        /// <summary>
        /// The "textColor" of the same object, as "#rrggbb" or "rrggbb"; the fallback when it is
        /// missing or not a colour.
        /// </summary>
        private static Color ReadColor(JsonValue data, Color fallback)
        {
            try
            {
                string hex = JsonHelpers.ReadNullableStringFromJsonObject(JsonHelpers.ReadObjectFromValue(data), "textColor");
                if (hex == null)
                {
                    return fallback;
                }

                hex = hex.TrimStart('#');
                if (hex.Length != 6)
                {
                    return fallback;
                }

                return new Color(Convert.ToInt32(hex.Substring(0, 2), 16), Convert.ToInt32(hex.Substring(2, 2), 16), Convert.ToInt32(hex.Substring(4, 2), 16));
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}
