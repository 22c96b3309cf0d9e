/*
 * A button of a screen's draw mode: a texture centred on Center, drawn at Scale, with an optional
 * caption. JalviNoComponent hit-tests it with Contains, draws it through GraphicsUtil.DrawButton
 * and writes the caption into the default text box (75% of the texture) or into TextRectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor
{
    public class GameButton
    {
        /// <summary>
        /// A field, not a property, so callers can move one axis: Buttons[i].Center.Y = ...
        /// </summary>
        public Vector2 Center;

        /// <summary>
        /// The centre given at construction; screens that snap buttons to the padding start from
        /// it every frame.
        /// </summary>
        public Vector2 OrigCenter;

        public float Scale { get; set; }

        public string ButtonTex { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// BMFont asset key; null or empty means the caption is not drawn.
        /// </summary>
        public string ButtonFont { get; set; }

        public Color CaptionColor { get; set; }

        public bool CaptionMultiline { get; set; }

        /// <summary>
        /// Caption box as an offset from the top-left of the unscaled texture, replacing the
        /// default box.
        /// </summary>
        public Rectangle? TextRectangle { get; set; }

        /// <summary>
        /// Sound asset played on press; null keeps the button silent.
        /// </summary>
        public string Sound { get; set; }

        /// <summary>
        /// Buttons sharing a group id other than -1 get their captions drawn at one common scale.
        /// </summary>
        public int GroupID { get; set; }

        /// <summary>
        /// Given by some screens at construction; no drawing or hit test reads it.
        /// </summary>
        public float HoverOffset;

        public GameButton(Vector2 center, string buttonTex, string caption = null, string font = null, Color? captionColor = null,
                          bool captionMultiline = false, string sound = null, float scale = 1f, int al = -1, Rectangle? clipRect = null,
                          float hoverOffset = 0f)
        {
            this.Center = center;
            this.OrigCenter = center;
            this.ButtonTex = buttonTex;
            this.Caption = caption;
            this.ButtonFont = font;
            this.CaptionColor = captionColor ?? Color.White;
            this.CaptionMultiline = captionMultiline;
            this.Sound = sound;
            this.Scale = scale;
            this.GroupID = al;
            this.TextRectangle = clipRect;
            this.HoverOffset = hoverOffset;
        }

        /// <summary>
        /// True when the point lies in the texture's rectangle scaled by Scale around Center.
        /// </summary>
        public bool Contains(Vector2 point)
        {
            Texture2D tex = AssetHelper.GetTexture(ButtonTex);
            float halfWidth = tex.Width * Scale / 2f;
            float halfHeight = tex.Height * Scale / 2f;

            return point.X >= Center.X - halfWidth && point.X <= Center.X + halfWidth
                && point.Y >= Center.Y - halfHeight && point.Y <= Center.Y + halfHeight;
        }
    }
}
