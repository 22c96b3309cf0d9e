/*
 * Points of a DrawMode's base area.
 */
using Microsoft.Xna.Framework;
using Draronor;

namespace WordSearch.Helpers.MonoStrap.Extension
{
    public static class DrawModeExtensions
    {
        /// <summary>
        /// The middle of the base area: (480, 800) for a 960x1600 mode.
        /// </summary>
        public static Vector2 GetCenter(DrawMode drawMode)
        {
            return new Vector2(drawMode.BaseWidth / 2f, drawMode.BaseHeight / 2f);
        }
    }
}
