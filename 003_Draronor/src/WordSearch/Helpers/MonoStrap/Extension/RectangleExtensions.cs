/*
 * Shifts a rectangle by a DrawMode's padding toward a screen edge, like the Vector2 Snap methods
 * in MonoStrap.MonoStrap.Extension.VectorExtensions: left −PaddingWidth, right +PaddingWidth, top
 * −PaddingHeight, bottom +PaddingHeight. Only the position moves; Rectangle is a struct, so the
 * caller's value stays unchanged.
 */
using Microsoft.Xna.Framework;
using Draronor;

namespace WordSearch.Helpers.MonoStrap.Extension
{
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
