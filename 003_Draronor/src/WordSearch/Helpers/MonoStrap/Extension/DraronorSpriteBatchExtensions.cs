/*
 * Lets callers draw wrapped text without naming a font: the extension picks one and passes every
 * argument on to the batch's DrawWrappedString with it.
 */
using Microsoft.Xna.Framework;
using Draronor;

namespace WordSearch.Helpers.MonoStrap.Extension
{
    public static class DraronorSpriteBatchExtensions
    {
        /// <summary>
        /// Used when no font is given.
        /// </summary>
        public const string DEFAULT_FONT = "fonts/effra72ui";

        public static void DrawWrappedString(this DraronorSpriteBatch batch, string str, Rectangle rect, FontMode hAlign, VerticalAlign vAlign, Color color, bool multiline = false, BMFont overrideFonts = null)
        {
            // A null overrideFonts falls back to DEFAULT_FONT via AssetHelper.
            BMFont font = overrideFonts ?? AssetHelper.GetBMFont(DEFAULT_FONT);
            batch.DrawWrappedString(str, rect, hAlign, vAlign, color, multiline, font);
        }
    }
}
