/*
 * A bitmap font in the AngelCode BMFont text format (.fnt) with one page texture. LoadFont reads
 * the glyph and kerning tables from the Content folder; AssetHelper then hands over the page
 * texture, which is loaded under the same key. MeasureString and DrawString lay glyphs out from
 * the pen position: each glyph sits at xoffset/yoffset from the pen, and the pen moves on by
 * xadvance plus the kerning amount for the pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor
{
    public class BMFont
    {
        private class Glyph
        {
            public Rectangle Source;
            public int XOffset;
            public int YOffset;
            public int XAdvance;
            public int Page;
        }

        private readonly Dictionary<int, Glyph> _glyphs = new Dictionary<int, Glyph>();
        private readonly Dictionary<long, int> _kernings = new Dictionary<long, int>();
        private Texture2D[] _textures;

        /// <summary>
        /// Distance between the tops of two lines, in pixels.
        /// </summary>
        public int LineHeight { get; private set; }

        /// <summary>
        /// Distance from the top of a line to the baseline, in pixels.
        /// </summary>
        public int Base { get; private set; }

        private BMFont()
        {
        }

        /// <summary>
        /// Reads the .fnt at a Content-relative path such as "Content/fonts/effra72.fnt", through
        /// the game's resource lookup (which falls back to language folders).
        /// </summary>
        public static BMFont LoadFont(string fntPath, JalviNo game)
        {
            using (Stream stream = game.OpenResolvedResourceStream(fntPath))
            using (StreamReader reader = new StreamReader(stream))
            {
                BMFont font = new BMFont();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    font.ReadLine(line);
                }
                return font;
            }
        }

        public void SetFontTextures(Texture2D[] textures)
        {
            _textures = textures;
        }

        /// <summary>
        /// DrawString moves the text by the font's global offset (FontHelper.GlobalFontOffset), so
        /// text laid out in a box would stick out of it by that much. This gives the part of the
        /// box in which the layout must stay so the moved text is still inside the original box.
        /// Example: an offset of (0, 4) turns (10, 20, 100, 50) into (10, 20, 100, 46); an offset
        /// of (-3, 0) gives (13, 20, 97, 50). Without an offset the box is unchanged.
        /// </summary>
        public static Rectangle ModifyRectangleBasedOnOffset(BMFont font, Rectangle rect)
        {
            Vector2 offset = FontHelper.GetGlobalFontOffset(font);
            int dx = (int)Math.Round(offset.X);
            int dy = (int)Math.Round(offset.Y);

            if (dx < 0)
                rect.X -= dx;
            if (dy < 0)
                rect.Y -= dy;
            rect.Width -= Math.Abs(dx);
            rect.Height -= Math.Abs(dy);
            return rect;
        }

        /// <summary>
        /// Width is the widest line's sum of xadvance and kerning; height is LineHeight times the
        /// number of lines ('\n' starts a new line). Example: "AV" with advances 20 and 18 and a
        /// kerning of -2 measures 36 wide and LineHeight high. Characters missing from the font
        /// take the place of '?' when the font has it, otherwise they take no room.
        /// </summary>
        public Vector2 MeasureString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return Vector2.Zero;

            float width = 0;
            float lineWidth = 0;
            int lines = 1;
            int previous = -1;
            foreach (char c in text)
            {
                if (c == '\r')
                    continue;
                if (c == '\n')
                {
                    width = Math.Max(width, lineWidth);
                    lineWidth = 0;
                    previous = -1;
                    lines++;
                    continue;
                }

                Glyph glyph = GetGlyph(c);
                if (glyph == null)
                    continue;

                lineWidth += GetKerning(previous, c) + glyph.XAdvance;
                previous = c;
            }
            width = Math.Max(width, lineWidth);

            return new Vector2(width, LineHeight * lines);
        }

        /// <summary>
        /// Draws the text with its top-left at position (before rotation); origin, rotation and
        /// scale act on the whole string as they do for SpriteBatch.DrawString.
        /// </summary>
        public void DrawString(DraronorSpriteBatch batch, BMFont font, string text, Vector2 position, Color color,
                               float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float depth)
        {
            if (string.IsNullOrEmpty(text) || font._textures == null)
                return;

            float cos = (float)Math.Cos(rotation);
            float sin = (float)Math.Sin(rotation);

            float penX = 0;
            float penY = 0;
            int previous = -1;
            foreach (char c in text)
            {
                if (c == '\r')
                    continue;
                if (c == '\n')
                {
                    penX = 0;
                    penY += font.LineHeight;
                    previous = -1;
                    continue;
                }

                Glyph glyph = font.GetGlyph(c);
                if (glyph == null)
                    continue;

                penX += font.GetKerning(previous, c);
                previous = c;

                if (glyph.Source.Width > 0 && glyph.Source.Height > 0)
                {
                    // The glyph's corner in string space, relative to the origin, is scaled and then
                    // rotated about the origin.
                    Vector2 local = (new Vector2(penX + glyph.XOffset, penY + glyph.YOffset) - origin) * scale;
                    Vector2 at = position + new Vector2(local.X * cos - local.Y * sin, local.X * sin + local.Y * cos);

                    Texture2D texture = font._textures[glyph.Page < font._textures.Length ? glyph.Page : 0];
                    batch.Draw(texture, at, glyph.Source, color, rotation, Vector2.Zero, scale, effects, depth);
                }

                penX += glyph.XAdvance;
            }
        }

        private Glyph GetGlyph(char c)
        {
            Glyph glyph;
            if (_glyphs.TryGetValue(c, out glyph) || _glyphs.TryGetValue('?', out glyph))
                return glyph;
            return null;
        }

        private int GetKerning(int first, int second)
        {
            int amount;
            if (first >= 0 && _kernings.TryGetValue(KerningKey(first, second), out amount))
                return amount;
            return 0;
        }

        private static long KerningKey(int first, int second)
        {
            return ((long)first << 32) | (uint)second;
        }

        /// <summary>
        /// One line of the text format: a tag followed by key=value pairs. Tags other than
        /// common, char and kerning (info, page, chars, kernings) carry nothing the drawing needs.
        /// </summary>
        private void ReadLine(string line)
        {
            Dictionary<string, string> values;
            string tag = Tokenize(line, out values);

            if (tag == "common")
            {
                LineHeight = ReadInt(values, "lineHeight");
                Base = ReadInt(values, "base");
            }
            else if (tag == "char")
            {
                Glyph glyph = new Glyph();
                glyph.Source = new Rectangle(ReadInt(values, "x"), ReadInt(values, "y"), ReadInt(values, "width"), ReadInt(values, "height"));
                glyph.XOffset = ReadInt(values, "xoffset");
                glyph.YOffset = ReadInt(values, "yoffset");
                glyph.XAdvance = ReadInt(values, "xadvance");
                glyph.Page = ReadInt(values, "page");
                _glyphs[ReadInt(values, "id")] = glyph;
            }
            else if (tag == "kerning")
            {
                _kernings[KerningKey(ReadInt(values, "first"), ReadInt(values, "second"))] = ReadInt(values, "amount");
            }
        }

        /// <summary>
        /// Splits 'char id=65 x=2 ...' into the tag and its pairs; quoted values may hold spaces.
        /// </summary>
        private static string Tokenize(string line, out Dictionary<string, string> values)
        {
            values = new Dictionary<string, string>();
            int i = 0;
            string tag = ReadToken(line, ref i);

            while (i < line.Length)
            {
                string token = ReadToken(line, ref i);
                int eq = token.IndexOf('=');
                if (eq > 0)
                    values[token.Substring(0, eq)] = token.Substring(eq + 1).Trim('"');
            }
            return tag;
        }

        private static string ReadToken(string line, ref int i)
        {
            while (i < line.Length && char.IsWhiteSpace(line[i]))
                i++;

            int start = i;
            bool quoted = false;
            while (i < line.Length && (quoted || !char.IsWhiteSpace(line[i])))
            {
                if (line[i] == '"')
                    quoted = !quoted;
                i++;
            }
            return line.Substring(start, i - start);
        }

        private static int ReadInt(Dictionary<string, string> values, string key)
        {
            string value;
            if (values.TryGetValue(key, out value))
                return int.Parse(value, CultureInfo.InvariantCulture);
            return 0;
        }
    }
}
