using Microsoft.Xna.Framework;
using Draronor;

namespace WordSearch.Helpers.MonoStrap.Extension
{
    public static class DrawModeExtensions
    {
        /// <summary>
        /// The middle of the base area.
        /// </summary>
        public static Vector2 GetCenter(DrawMode drawMode)
        {
            return new Vector2(drawMode.BaseWidth / 2f, drawMode.BaseHeight / 2f);
        }
    }
}
