using Microsoft.Xna.Framework;
using Draronor;

namespace WordSearch.Helpers.MonoStrap.Extension
{
    /// <summary>
    /// Moves a rectangle by a DrawMode's padding toward a screen edge, like the Vector2 Snap
    /// methods of MonoStrap.MonoStrap.Extension.VectorExtensions.
    /// </summary>
    public static class RectangleExtensions
    {
        public static Rectangle SnapToTopDrawMode(this Rectangle rect, DrawMode drawMode)
        {
            rect.Y -= (int)drawMode.PaddingHeight;
            return rect;
        }

        public static Rectangle SnapToLeftBottomDrawMode(this Rectangle rect, DrawMode drawMode)
        {
            rect.X -= (int)drawMode.PaddingWidth;
            rect.Y += (int)drawMode.PaddingHeight;
            return rect;
        }

        public static Rectangle SnapToRightBottomDrawMode(this Rectangle rect, DrawMode drawMode)
        {
            rect.X += (int)drawMode.PaddingWidth;
            rect.Y += (int)drawMode.PaddingHeight;
            return rect;
        }
    }
}
