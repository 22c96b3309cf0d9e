/*
 * An on/off switch. It is a GameButton whose texture follows its state, so the screen's button
 * pass draws the switch and its caption (the label); Draw then writes the state text ("On"/"Off")
 * on the switch itself.
 */
using Microsoft.Xna.Framework;

namespace Draronor
{
    public class ToggleButton : GameButton
    {
        private readonly string _offTex;
        private readonly string _onTex;
        private readonly string _onText;
        private readonly string _offText;

        public bool IsOn { get; private set; }

        public ToggleButton(Vector2 center, string buttonTex, string caption, string font, Color? captionColor,
                            bool captionMultiline, string sound, float scale, int al, Rectangle? clipRect,
                            string offTex, string onTex, string onText, string offText)
            : base(center, buttonTex, caption, font, captionColor, captionMultiline, sound, scale, al, clipRect)
        {
            _offTex = offTex;
            _onTex = onTex;
            _onText = onText;
            _offText = offText;

            // The texture passed to the base decides the starting state.
            SetState(buttonTex == onTex);
        }

        public void SetState(bool on)
        {
            IsOn = on;
            ButtonTex = on ? _onTex : _offTex;
        }

        public void Toggle()
        {
            SetState(!IsOn);
        }

        /// <summary>
        /// Writes the state text centred on the switch, in the caption font and colour, inside 75%
        /// of the scaled texture like the default caption box.
        /// </summary>
        public void Draw(DraronorSpriteBatch batch)
        {
            if (ButtonFont == null || ButtonFont.Length == 0)
                return;

            var tex = AssetHelper.GetTexture(ButtonTex);
            float width = tex.Width * Scale * JalviNoComponent.BUTTON_TEXT_SCALE_CONST;
            float height = tex.Height * Scale * JalviNoComponent.BUTTON_TEXT_SCALE_CONST;
            Rectangle rect = new Rectangle((int)(Center.X - width / 2f + .5f), (int)(Center.Y - height / 2f + .5f),
                                           (int)(width + .5f), (int)(height + .5f));

            batch.DrawWrappedString(IsOn ? _onText : _offText, rect, FontMode.Center, VerticalAlign.Center,
                                    CaptionColor, false, AssetHelper.GetBMFont(ButtonFont));
        }
    }
}
