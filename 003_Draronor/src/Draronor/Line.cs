/*
 * A thick coloured segment for LineBatch, in draw-mode coordinates.
 */
using Microsoft.Xna.Framework;

namespace Draronor
{
    public class Line
    {
        public Vector2 Start;
        public Vector2 End;
        public float Width;

        /// <summary>
        /// The colour the line is drawn in; SetColor changes it.
        /// </summary>
        public Color Color;

        /// <summary>
        /// The colour given at construction. SetColor leaves it alone, so fades can scale from it
        /// every frame without compounding.
        /// </summary>
        public Color StartColor;

        /// <summary>
        /// Marks the line that shows a hint rather than a found word.
        /// </summary>
        public bool bIsHintLine;

        public Line(Vector2 start, Vector2 end, float width, Color color)
        {
            Start = start;
            End = end;
            Width = width;
            Color = color;
            StartColor = color;
        }

        public void Resize(Vector2 start, Vector2 end)
        {
            Start = start;
            End = end;
        }

        public void SetColor(Color color)
        {
            Color = color;
        }
    }
}
