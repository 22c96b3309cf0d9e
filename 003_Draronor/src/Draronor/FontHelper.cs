/*
 * Looks up a per-font drawing offset by matching a BMFont instance against the fonts loaded by
 * name, and caches the result for each instance.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Draronor
{
    internal class FontHelper
    {
        public static Dictionary<string, Vector2> GlobalFontOffset = new Dictionary<string, Vector2>();

        private static Dictionary<BMFont, Vector2> ResolvedGlobalFontOffset = new Dictionary<BMFont, Vector2>();

        public static Vector2 GetGlobalFontOffset(BMFont font)
        {
            // The first name whose loaded font is this instance wins, and names that throw while
            // loading are skipped. A font with no match caches a zero offset, so entries added to
            // GlobalFontOffset later are never seen for a font already resolved.
            if (!ResolvedGlobalFontOffset.ContainsKey(font))
            {
                Vector2 offset = new Vector2(0, 0);
                foreach (string name in GlobalFontOffset.Keys)
                {
                    try
                    {
                        if (AssetHelper.GetBMFont(name) == font)
                        {
                            offset = GlobalFontOffset[name];
                            break;
                        }
                    }
                    catch
                    {
                    }
                }
                ResolvedGlobalFontOffset[font] = offset;
            }
            return ResolvedGlobalFontOffset[font];
        }

        internal static string SelectFont(string fontHighRes)
        {
            return fontHighRes;
        }
    }
}
