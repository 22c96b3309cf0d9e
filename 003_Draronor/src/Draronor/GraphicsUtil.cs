/*
 * Drawing helpers shared by all screens: button graphics (captions are drawn by the caller) and
 * filled rectangles, both through the game's DraronorSpriteBatch in its current context.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor
{
    public class GraphicsUtil
    {
        /// <summary>
        /// Pressed and selected buttons are drawn darker by this factor.
        /// </summary>
        private const float HighlightShade = 0.75f;

        /// <summary>
        /// Greyed-out buttons keep this share of their colour.
        /// </summary>
        private const float InactiveShade = 0.45f;

        /// <summary>
        /// A button under the mouse grows by this factor.
        /// </summary>
        private const float HoverGrowth = 1.05f;

        private readonly Texture2D _pixel;

        public GraphicsUtil(GraphicsDevice device)
        {
            _pixel = new Texture2D(device, 1, 1);
            _pixel.SetData(new[] { Color.White });
        }

        /// <summary>
        /// Draws the button texture centred on Center at Scale.
        /// </summary>
        public void DrawButton(DraronorSpriteBatch batch, GameButton button, bool highlighted, bool active, Color baseColor, bool hovering)
        {
            Texture2D tex = AssetHelper.GetTexture(button.ButtonTex);

            Color color = baseColor;
            if (!active)
                color = Shade(color, InactiveShade);
            else if (highlighted)
                color = Shade(color, HighlightShade);

            float scale = button.Scale;
            if (hovering && active && !highlighted)
                scale *= HoverGrowth;

            batch.Draw(tex, button.Center, null, color, 0f, new Vector2(tex.Width, tex.Height) / 2f, scale, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// Fills the rectangle with the colour; a translucent colour gives a translucent fill.
        /// </summary>
        public void DrawRectangle(DraronorSpriteBatch batch, Rectangle rect, Color color)
        {
            batch.Draw(_pixel, rect, color);
        }

        private static Color Shade(Color color, float factor)
        {
            // Only red, green and blue are darkened; alpha stays.
            return new Color((int)(color.R * factor + .5f), (int)(color.G * factor + .5f), (int)(color.B * factor + .5f), color.A);
        }
    }
}
