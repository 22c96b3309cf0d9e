/*
 * Extends SpriteBatch with a drawing context (a transform stack plus scissor clipping) and with
 * text helpers that place, trim, wrap and shrink strings to fit a point or a rectangle.
 * SpriteBatch fixes its transform and rasterizer state at Begin, so each transform or clipping
 * change ends the current batch and begins a new one with the updated Transform and isClipping;
 * these calls must therefore come between Begin and End. The fitting helpers first choose a font
 * or a scale (WrapText for line breaks, getScale or an inline shrink loop for size), then place
 * each line by horizontal and vertical alignment and draw through DrawString, which adds the
 * BMFont global offset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Draronor.Common;

namespace Draronor
{
    // Helper struct for drawing Wrapped Text
    public struct WrappedTextCall
    {

        /// <summary>
        /// One text box for the batched DrawWrappedString overload; as a struct it is copied out of
        /// the array there, so changes to rect stay local to each use.
        /// </summary>
        public string str;
        public Rectangle rect;
        public FontMode hAlign;
        public VerticalAlign vAlign;
        public Color color;
        public bool multiline;
        public Func<Vector2, Vector2> beforeDraw;

        public WrappedTextCall(string str, Rectangle rect, FontMode hAlign,
          VerticalAlign vAlign, Color color, bool multiline,
          Func<Vector2, Vector2> beforeDraw = null)
        {
            this.str = str;
            this.rect = rect;
            this.hAlign = hAlign;
            this.vAlign = vAlign;
            this.color = color;
            this.multiline = multiline;
            this.beforeDraw = beforeDraw;
        }
    }

    /// <summary>
    /// Transform and isClipping persist across End/Begin pairs; each restart re-reads them.
    /// </summary>
    public class DraronorSpriteBatch : SpriteBatch
    {
        /// <summary>
        /// A stack containing view matrixes for each object
        /// </summary>
        public Stack<Matrix> ContextList;

        /// <summary>
        /// The view matrix to use for this object
        /// </summary>
        public Matrix Transform;

        /// <summary>
        /// Created once and reused for every Begin; only scissorRaster turns the scissor test on.
        /// </summary>
        private RasterizerState defaultRaster;
        private RasterizerState scissorRaster;


        /// <summary>
        /// Chooses scissorRaster in Begin; StartClipping sets it and StopClipping clears it, so
        /// clipping does not nest.
        /// </summary>
        bool isClipping;

        /// <summary>
        /// Get a new Draronor batch
        /// </summary>
        /// <param name="device">The graphics device to use for this Draronor Batch</param>
        public DraronorSpriteBatch(GraphicsDevice device)
            : base(device)
        {
            ContextList = new Stack<Matrix>();
            Transform = Matrix.Identity;

            defaultRaster = new RasterizerState();
            scissorRaster = new RasterizerState();
            scissorRaster.ScissorTestEnable = true;

        }

        public void Begin()
        {
            // Deferred sorting draws in call order; Transform applies to every sprite in this
            // batch, which is why context changes restart the batch.
            base.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null,
                       null, isClipping ? scissorRaster : defaultRaster, null,
                       Transform);
        }

        public new void End()
        {
            base.End();
        }

        public void StartClipping(Rectangle baseRect)
        {
            // End is called first, so a batch must already be open; the rasterizer state only
            // takes effect at the next Begin.
            End();

            // Set before the Begin below so it picks scissorRaster.
            isClipping = true;

            //prepare:
            Vector2 topLeft = Vector2.Transform(new Vector2(baseRect.Left, baseRect.Top), Transform);
            Vector2 bottomRight = Vector2.Transform(new Vector2(baseRect.Right, baseRect.Bottom), Transform);

            // The scissor rectangle is in target pixels and ignores the batch matrix, hence the
            // corners go through Transform first; adding 0.5 before the int cast rounds positive
            // values, so corners (10.4, 20.6) and (110.4, 70.6) give X 10, Y 21, width 100, height
            // 50, the size taken from the unrounded difference.
            GraphicsDevice.ScissorRectangle = new Rectangle((int)(topLeft.X + 0.5f), (int)(topLeft.Y + 0.5f),
                (int)(bottomRight.X - topLeft.X + 0.5f), (int)(bottomRight.Y - topLeft.Y + 0.5f));

            Begin();
        }

        public void StopClipping()
        {
            End();

            isClipping = false;

            Begin();
        }

        /// <summary>
        /// Context matrix for this object
        /// </summary>
        public void SaveContext()
        {
            // Each SaveContext pairs with a later RestoreContext; the stack holds the transforms
            // to return to.
            ContextList.Push(Transform);
        }

        public void RestoreContext()
        {
            // Pop throws on an empty stack, so a prior SaveContext is needed; the batch restarts
            // so later draws use the restored matrix.
            Transform = ContextList.Pop();
            End();
            Begin();
        }

        public void TranslateContext(Vector2 trans)
        {
            End();
            // Multiplying on the left applies the translation before the existing transform, in
            // current local units: under a scale of 2, a translation of (10, 0) moves later
            // sprites 20 pixels.
            Transform = Matrix.CreateTranslation(trans.X, trans.Y, 0.0f) * Transform;
            Begin();
        }

        public void ScaleContext(Vector2 scale)
        {
            End();
            // Also on the left, so the scale acts in local space about the current local origin.
            Transform = Matrix.CreateScale(scale.X, scale.Y, 0.0f) * Transform;
            Begin();
        }

        public void MatrixContext(Matrix matrix)
        {
            End();
            // Multiplied on the right, unlike translate and scale: the given matrix acts after the
            // existing transform, in screen space.
            Transform = Transform * matrix;
            Begin();
        }

        public new void Draw(string texture2DPath, Vector2 pos, float scale)
        {
            // Path-based overloads fetch the texture through AssetHelper and default the tint to
            // white.
            Draw(texture2DPath, pos, scale, Color.White);
        }

        public new void Draw(string texture2DPath, Vector2 pos, Vector2 scale)
        {
            Draw(texture2DPath, pos, scale, Color.White);
        }

        public new void Draw(string texture2DPath, Vector2 pos, float scale, Color color)
        {
            Texture2D texture = AssetHelper.GetTexture(texture2DPath);
            // The GetOrigin point of the texture is placed at pos and is the pivot for scale;
            // drawn unrotated at depth 0.
            base.Draw(texture, pos, null, color,
                                0, texture.GetOrigin(), scale, SpriteEffects.None, 0);
        }

        public new void Draw(string texture2DPath, Vector2 pos, Vector2 scale, Color color)
        {
            Texture2D texture = AssetHelper.GetTexture(texture2DPath);
            base.Draw(texture, pos, null, color,
                                0, texture.GetOrigin(), scale, SpriteEffects.None, 0);
        }

        public void DrawString(BMFont font, String text, Vector2 position,
                                Color color, float rotation, Vector2 origin,
                                Vector2 scale, SpriteEffects effect, float depth)
        {
            // The font's global offset is scaled with the text so it stays in proportion; the
            // BMFont draws itself through this batch.
            font.DrawString(this, font, text, position + FontHelper.GetGlobalFontOffset(font) * scale,
                color, rotation, origin, scale, effect, depth);
        }

        public void DrawString(BMFont font, String text, Vector2 position,
                                        Color color, float rotation, Vector2 origin,
                                        float scale, SpriteEffects effect, float depth)
        {
            font.DrawString(this, font, text, position + FontHelper.GetGlobalFontOffset(font) * scale, color,
                rotation, origin, new Vector2(scale, scale), effect, depth);
        }

        public void DrawString(BMFont font, String text, Vector2 position, Color color)
        {
            // Unscaled form: offset added as is, drawn at scale 1 and depth 1.
            font.DrawString(this, font, text, position + FontHelper.GetGlobalFontOffset(font),
                color, 0.0f, Vector2.Zero, Vector2.One, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Draws the given string, trimming with more characters and an ellipsis if it is too long, and returns a bool indicating if the string was truncated.
        /// </summary>
        public bool DrawFittedString(String str, Vector2 pos, FontMode mode, int width, Color color, params BMFont[] fonts)
        {
            if (str == null || fonts == null || fonts.Length < 1) { return false; }
            BMFont font = fonts[0];
            bool trunc = false;
            // Fonts are tried in order and the first whose width is strictly below width is used;
            // only when the last font is also too wide is the text trimmed.
            for (int i = 0; i < fonts.Length; i++)
            {
                font = fonts[i];
                Vector2 size = font.MeasureString(str);
                if (size.X < width) { break; }
                else if (i == fonts.Length - 1)
                {
                    String original = str;
                    str += "...";
                    // Each pass drops the text's last character plus the old ellipsis and appends
                    // "..." again, so "Hello World" becomes "Hello Worl..." on the first pass and
                    // keeps shrinking.
                    do
                    {
                        // Remove the last 3 ellipsis characters too
                        str = str.Substring(0, str.Length - 1 - 3) + "...";
                        size = font.MeasureString(str);
                    }
                    while (original.Length > 4 && str.Length > 4 && size.X > width);
                    trunc = true;
                }
                else { continue; }
            }
            // Center centers on both axes, so pos is then the middle of the text; a mode other
            // than these three draws nothing but still returns the flag.
            if (mode == FontMode.Left) { DrawString(font, str, pos, color); }
            else if (mode == FontMode.Center) { DrawCenteredString(font, str, pos, color); }
            else if (mode == FontMode.RightJustify) { DrawRightJustifiedString(font, str, pos, color); }
            return trunc;
        }

        /// <summary>
        /// Draws a String centered around X position and top-justified on Y position
        /// </summary>
        /// <param name="spriteFont">SpriteFont of text</param>
        /// <param name="text">text being drawn</param>
        /// <param name="position">position of the string</param>
        /// <param name="color">string color</param>
        public void DrawCenteredString(BMFont spriteFont, String text, Vector2 position, Color color)
        {
            // Half the measured size comes off both axes, so position ends at the middle of the
            // text block.
            if (text == null) { return; }
            Vector2 size = spriteFont.MeasureString(text);
            DrawString(spriteFont, text, position - size / 2.0f, color);
        }

        public void DrawXCenteredString(BMFont spriteFont, String text, Vector2 position, Color color)
        {
            if (text == null) { return; }
            Vector2 size = spriteFont.MeasureString(text);
            // Zeroing Y keeps the given vertical position; only X is centered.
            size.Y = 0.0f;
            DrawString(spriteFont, text, position - size / 2.0f, color);
        }

        public void DrawYCenteredString(BMFont spriteFont, String text, Vector2 position, Color color)
        {
            if (text == null) { return; }
            Vector2 size = spriteFont.MeasureString(text);
            // Zeroing X keeps the given horizontal position; only Y is centered.
            size.X = 0.0f;
            DrawString(spriteFont, text, position - size / 2.0f, color);
        }

        public void DrawRightJustifiedString(BMFont spriteFont, String text, Vector2 position, Color color)
        {
            if (text == null) { return; }
            Vector2 size = spriteFont.MeasureString(text);
            // The full width comes off with Y kept, so position marks the top-right corner.
            size.Y = 0.0f;
            DrawString(spriteFont, text, position - size, color);
        }

        /// <summary>
        /// Draws the given string, trimming with more characters and an ellipsis if it is too long, and returns a bool indicating if the string was truncated.
        /// </summary>
        public bool DrawFittedString(String str, Vector2 pos, FontMode mode, int width, Color color, params SpriteFont[] fonts)
        {
            if (str == null || fonts == null || fonts.Length < 1) { return false; }
            SpriteFont font = fonts[0];
            bool trunc = false;
            // Same choice and trimming as the BMFont overload, but drawn through the SpriteFont
            // helpers, which add no global font offset.
            for (int i = 0; i < fonts.Length; i++)
            {
                font = fonts[i];
                Vector2 size = font.MeasureString(str);
                if (size.X < width) { break; }
                else if (i == fonts.Length - 1)
                {
                    String original = str;
                    str += "...";
                    do
                    {
                        // Remove the last 3 ellipsis characters too
                        str = str.Substring(0, str.Length - 1 - 3) + "...";
                        size = font.MeasureString(str);
                    }
                    while (original.Length > 4 && str.Length > 4 && size.X > width);
                    trunc = true;
                }
                else { continue; }
            }
            if (mode == FontMode.Left) { DrawString(font, str, pos, color); }
            else if (mode == FontMode.Center) { DrawCenteredString(font, str, pos, color); }
            else if (mode == FontMode.RightJustify) { DrawRightJustifiedString(font, str, pos, color); }
            return trunc;
        }

        List<string> WrapText(string text, int width, BMFont font, float scale)
        {
            List<string> result = new List<string>();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            bool first = true;
            int start = 0;
            int i = -1;
            int nextOld = -1;

            // Greedy wrap at spaces: i is the last space known to fit, nextOld the next candidate,
            // and the piece from start up to but not including nextOld is measured at scale; on
            // overflow the text from start through i is emitted trimmed and start moves past i.
            // For "aa bb cc" with room for five characters, "aa" and "aa bb" fit, the next test
            // overflows and "aa bb" is emitted, then reaching the last index emits "cc".
            while (first)
            {
                i = nextOld;
                if (i == text.Length - 1)
                {
                    first = false;
                }
                else
                {
                    nextOld = text.IndexOf(' ', i + 1);
                    if (nextOld == -1)
                    {
                        // With no space left the candidate is the last index, and the final line
                        // is emitted when i reaches it.
                        nextOld = text.Length - 1;
                    }
                    string section = text.Substring(start, nextOld - start);
                    float sectionWidth = font.MeasureString(section).X * scale;
                    if (!(sectionWidth > width))
                    {
                        continue;
                    }
                }
                // An empty piece, as when the very first word already overflows, is skipped; a
                // word wider than width is never split and ends up whole on its own line, which is
                // why callers recheck line widths.
                string toAdd = text.Substring(start, i - start + 1).Trim();
                if (toAdd.Length > 0)
                {
                    result.Add(toAdd);
                }
                start = i + 1;
            }

            return result;
        }

        public void DrawWrappedString(BMFont font, params WrappedTextCall[] callItems)
        {
            // Nothing is drawn for a null font or an empty list; calls with a null str are skipped
            // in both passes.
            if (font == null || callItems == null || callItems.Length < 1) { return; }
            float scale = 1.0f;

            //get the lowest scale!
            for (int index = 0; index < callItems.Length; index++)
            {
                // First pass keeps the smallest fit over all calls, starting at 1 so text never
                // grows; every box is then drawn at that one scale.
                WrappedTextCall call = callItems[index];
                if (call.str != null)
                {
                    // Changes only the local copy, so the second pass applies the offset again.
                    call.rect = BMFont.ModifyRectangleBasedOnOffset(font, call.rect);

                    scale = Math.Min(scale, getScale(call.str, call.rect, call.multiline, font));
                }
            }

            //then draw!
            for (int index = 0; index < callItems.Length; index++)
            {
                WrappedTextCall call = callItems[index];
                if (call.str != null)
                {
                    call.rect = BMFont.ModifyRectangleBasedOnOffset(font, call.rect);
                    if (call.multiline)
                    {
                        List<string> lines = WrapText(call.str, call.rect.Width, font, scale);
                        Vector2 pos = new Vector2(0.0f, 0.0f);
                        if (call.hAlign == FontMode.Left)
                        {
                            pos.X = call.rect.X;
                        }
                        // Left sets X once; center and right are worked out per line below.
                        if (call.vAlign == VerticalAlign.Top)
                        {
                            pos.Y = call.rect.Y;
                        }
                        else if (call.vAlign == VerticalAlign.Center)
                        {
                            // Half the rect height (integer division) minus half the scaled block:
                            // Height 100 with 3 lines of LineHeight 20 at scale 1 gives Y + 50 -
                            // 30 = Y + 20.
                            pos.Y = call.rect.Y + (call.rect.Height / 2) - (lines.Count * font.LineHeight / 2.0f * scale);
                        }
                        else if (call.vAlign == VerticalAlign.Bottom)
                        {
                            // Puts the last line's baseline (Base below its top) on the bottom
                            // edge: Height 100, 3 lines, LineHeight 20, Base 16, scale 1 give Y +
                            // 100 - 56 = Y + 44.
                            pos.Y = call.rect.Y + call.rect.Height - ((lines.Count * font.LineHeight - font.LineHeight + font.Base) * scale);
                        }
                        foreach (string line in lines)
                        {
                            if (call.hAlign == FontMode.Center)
                            {
                                pos.X = call.rect.X + (call.rect.Width / 2) - font.MeasureString(line).X / 2.0f * scale;
                            }
                            else if (call.hAlign == FontMode.RightJustify)
                            {
                                pos.X = call.rect.X + call.rect.Width - font.MeasureString(line).X * scale;
                            }
                            DrawString(font, line, pos, call.color,
                                  0, Vector2.Zero, scale, SpriteEffects.None, 1.0f);
                            // Lines step down by the scaled line height.
                            pos.Y += font.LineHeight * scale;
                        }
                    }
                    else
                    {
                        Vector2 pos = new Vector2(call.rect.X, call.rect.Y);
                        Vector2 size = font.MeasureString(call.str) * scale;

                        if (call.vAlign == VerticalAlign.Center)
                        {
                            pos.Y += (call.rect.Height - size.Y) / 2;
                        }
                        else if (call.vAlign == VerticalAlign.Bottom)
                        {
                            // Bottom also moves down by the scaled part of a line below the
                            // baseline, LineHeight minus Base.
                            pos.Y += call.rect.Height - size.Y + (scale * (font.LineHeight - font.Base));
                        }

                        if (call.hAlign == FontMode.Center)
                        {
                            pos.X += (call.rect.Width - size.X) / 2;
                        }
                        else if (call.hAlign == FontMode.RightJustify)
                        {
                            pos.X += (call.rect.Width - size.X);
                        }
                        DrawString(font, call.str, pos, call.color,
                                    0, Vector2.Zero, scale, SpriteEffects.None, 1);
                    }
                }
            }
        }

        public void DrawWrappedString(String str, Rectangle rectOriginal, FontMode hAlign, VerticalAlign vAlign, Color color, bool multiline, params BMFont[] fonts)
        {
            if (str == null || fonts == null || fonts.Length < 1) { return; }
            
            // Multiline: fonts are tried in order at scale 1; a font that overflows width or
            // height passes to the next, while the last font is retried at 90% of its previous
            // scale (i-- cancels the loop's increment) until it fits.
            if (multiline)
            {
                BMFont font = fonts[0];
                float scale = 1.0f;
                List<string> lines = null;

                for (int i = 0; i < fonts.Length; i++)
                {
                    // Scale resets only when the font changes, so retries of the last font keep
                    // shrinking.
                    if (fonts[i] != font)
                    {
                        scale = 1.0f;
                        font = fonts[i];
                    }

                    Rectangle rect = BMFont.ModifyRectangleBasedOnOffset(font, rectOriginal);


                    lines = WrapText(str, rect.Width, font, scale);
                    bool redo = false;
                    foreach (string line in lines)
                    {
                        if (font.MeasureString(line).X * scale > rect.Width)
                        { 
                            redo = true;
                            // Earlier fonts give up at the first too-wide line; only the last font
                            // shrinks.
                            if (i != fonts.Length - 1)
                            {
                                break;
                            }

                            scale *= .9f;
                            i--;
                            break;
                        }
                    }

                    float sumHeight = lines.Count * font.LineHeight * scale;
                    //if the total height is too big
                    if (!redo && sumHeight > rect.Height)
                    {
                        redo = true;
                        // On an earlier font a too-tall block falls through to the next font
                        // through the loop's increment; the last font shrinks instead.
                        if (i == fonts.Length - 1)
                        {
                            scale *= .9f;
                            i--;
                        }
                    }

                    if (!redo)
                    {
                        break;
                    }
                }

                // Layout uses the offset rect of whichever font the loop ended on.
                Rectangle rect2 = rectOriginal;
                rect2 = BMFont.ModifyRectangleBasedOnOffset(font, rect2);


                Vector2 pos = new Vector2(0.0f, 0.0f);
                if (hAlign == FontMode.Left)
                {
                    pos.X = rect2.X;
                }
                if (vAlign == VerticalAlign.Top)
                {
                    pos.Y = rect2.Y;
                }
                else if (vAlign == VerticalAlign.Center)
                {
                    pos.Y = rect2.Y + (rect2.Height / 2) - (lines.Count * font.LineHeight / 2.0f * scale);
                }
                else if (vAlign == VerticalAlign.Bottom)
                {
                    pos.Y = rect2.Y + rect2.Height - ((lines.Count * font.LineHeight - font.LineHeight + font.Base) * scale);
                }
                foreach (string line in lines)
                {
                    if (hAlign == FontMode.Center)
                    {
                        pos.X = rect2.X + (rect2.Width / 2) - font.MeasureString(line).X / 2.0f * scale;
                    } else if (hAlign == FontMode.RightJustify)
                    {
                        pos.X = rect2.X + rect2.Width - font.MeasureString(line).X * scale;
                    }
                    DrawString(font, line, pos, color,
                          0, Vector2.Zero, scale, SpriteEffects.None, 1.0f);
                    pos.Y += font.LineHeight * scale;
                }
            }
            else
            {
                // Single line: the first font strictly smaller than its offset rect on both axes
                // wins, else the last font; size is that font's unscaled measure.
                BMFont font = fonts[0];
                Vector2 size = Vector2.Zero;
                for (int i = 0; i < fonts.Length; i++)
                {
                    font = fonts[i];

                    Rectangle rect = BMFont.ModifyRectangleBasedOnOffset(font, rectOriginal);

                    size = font.MeasureString(str);
                    if (size.X < rect.Width && size.Y < rect.Height)
                    {
                        break;
                    }
                }
            
                Rectangle rect2 = BMFont.ModifyRectangleBasedOnOffset(font, rectOriginal);

                Vector2 pos = new Vector2(rect2.X, rect2.Y);

                float scale = 1.0f;
                //adjust for big things
                if (size.X > rect2.Width || size.Y > rect2.Height)
                {
                    // Shrinks to the tighter ratio, keeping the aspect: size (200, 40) in a 100 by
                    // 50 rect gives min(0.5, 1.25) = 0.5, drawn at 100 by 20.
                    scale = Math.Min(rect2.Width / size.X, rect2.Height / size.Y);
                }
                size = size * scale;

                if (vAlign == VerticalAlign.Center)
                {
                    pos.Y += (rect2.Height - size.Y) / 2;
                }
                else if (vAlign == VerticalAlign.Bottom)
                {
                    pos.Y += rect2.Height - size.Y + (scale * (font.LineHeight - font.Base));
                }

                if (hAlign == FontMode.Center)
                {
                    pos.X += (rect2.Width - size.X) / 2;
                }
                else if (hAlign == FontMode.RightJustify)
                {
                    pos.X += (rect2.Width - size.X);
                }
                DrawString(font, str, pos, color, 
                    0, Vector2.Zero, scale, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// Scale at which str fits rect with font, never above 1, using the same rules as the
        /// single-font path of the overload above.
        /// </summary>
        float getScale( string str, Rectangle rect, bool multiline, BMFont font)
        {
            float scale = 1.0f;
            if (multiline)
            {
                List<string> lines = null;
                bool redo = false;
                do
                {
                    redo = false;
                    // Rewrapped each round because line breaks depend on scale; each round that
                    // finds a too-wide line or a too-tall block cuts the scale by 10%.
                    lines = WrapText(str, rect.Width, font, scale);
                    foreach (string line in lines)
                    {
                        if (font.MeasureString(line).X * scale > rect.Width)
                        { 
                            redo = true;
                            scale *= .9f;
                            break;
                        }
                    }

                    float sumHeight = lines.Count * font.LineHeight * scale;
                    //if the total height is too big
                    if (!redo && sumHeight > rect.Height)
                    {
                        redo = true;
                        scale *= .9f;
                    }
                }
                while (redo);
            }
            else
            {
                Vector2 size = font.MeasureString(str);
                if (size.X > rect.Width || size.Y > rect.Height)
                {
                    // Single line takes the tighter of the width and height ratios.
                    scale = Math.Min(rect.Width / size.X, rect.Height / size.Y);
                }
            }

            return scale;
        }

        public void DrawCenteredString(SpriteFont spriteFont, String text, Vector2 position, Color color)
        {
            if (text == null) { return; }
            Vector2 size = spriteFont.MeasureString(text);
            // Goes to the base SpriteFont DrawString, so no global font offset is added in these
            // SpriteFont helpers.
            DrawString(spriteFont, text, position - size / 2.0f, color);
        }

        public void DrawXCenteredString(SpriteFont spriteFont, String text, Vector2 position, Color color)
        {
            if (text == null) { return; }
            Vector2 size = spriteFont.MeasureString(text);
            size.Y = 0.0f;
            DrawString(spriteFont, text, position - size / 2.0f, color);
        }

        public void DrawYCenteredString(SpriteFont spriteFont, String text, Vector2 position, Color color)
        {
            if (text == null) { return; }
            Vector2 size = spriteFont.MeasureString(text);
            size.X = 0.0f;
            DrawString(spriteFont, text, position - size / 2.0f, color);
        }

        public void DrawRightJustifiedString(SpriteFont spriteFont, String text, Vector2 position, Color color)
        {
            if (text == null) { return; }
            Vector2 size = spriteFont.MeasureString(text);
            size.Y = 0.0f;
            DrawString(spriteFont, text, position - size, color);
        }

        public void DrawAssetCentered(Texture2D asset, Vector2 position, Color color)
        {
            // Taking half the texture size off puts the texture's center at position.
            Draw(asset, position - new Vector2(asset.Width, asset.Height) / 2f, color);
        }
    }
}
