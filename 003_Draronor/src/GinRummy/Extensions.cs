/*
 * Converts a Vector2 to a Point by casting each coordinate to int.
 */
namespace GinRummy
{
    public static class Extensions
    {
        public static Microsoft.Xna.Framework.Point ToPoint(this Microsoft.Xna.Framework.Vector2 vector)
        {
            // Each cast truncates toward zero rather than rounding, so (2.7, -1.5) becomes (2,
            // -1).
            return new Microsoft.Xna.Framework.Point((int)vector.X, (int)vector.Y);
        }
    }
}
