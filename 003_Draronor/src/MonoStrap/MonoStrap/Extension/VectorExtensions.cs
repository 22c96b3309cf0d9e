/*
 * Helpers for MonoGame vectors, points and rectangles: offsets, conversions, angles,
 * segment–rectangle intersection, spherical interpolation and shifting a point by a DrawMode's
 * padding. Vector2 and Rectangle are structs passed by value, so every extension changes a copy
 * and returns it, and the caller's value stays unchanged.
 */
using System;
using Microsoft.Xna.Framework;
using Draronor;

namespace MonoStrap.MonoStrap.Extension
{
    public static class VectorExtensions
    {
        public static Vector2 AddX(this Vector2 vector, float x)
        {
            vector.X += x;
            return vector;
        }

        public static Vector2 AddY(this Vector2 vector, float y)
        {
            vector.Y += y;
            return vector;
        }

        public static Vector2 AddXY(this Vector2 vector, float x, float y)
        {
            vector.X += x;
            vector.Y += y;
            return vector;
        }

        /// <summary>
        /// Reverses the Xposition and addes it after reversing Yposotion. based on http://rsdn.org/files/rsdn_art/2004/directx9/img/rotation04.jpg
        /// </summary>
        /// <returns>The perpendicular vector.</returns>
        /// <param name="vector">Vector</param>
        public static Vector2 Perpendicular(this Vector2 vector)
        {
            // Rotates by 90 degrees: (1, 0) becomes (0, 1).
            return new Vector2(-vector.Y, vector.X);
        }

        public static Vector2 ToVector2(this Vector3 vector)
        {
            return new Vector2(vector.X, vector.Y);
        }

        public static Vector3 ToVector3(this Vector2 vector)
        {
            return new Vector3(vector.X, vector.Y, 0);
        }

        public static Point ToPoint(this Vector2 vector)
        {
            // Casting truncates toward zero: (-1.7, 2.9) becomes (-1, 2).
            return new Point((int) vector.X, (int) vector.Y);
        }

        public static float ToAngle(this Vector2 vector)
        {
            // Radians in the range −π to π, measured from the positive X axis.
            return (float) Math.Atan2(vector.Y, vector.X);
        }
        
        /// <summary>
        /// Check if a line is intersects a rectangle.
        /// </summary>
        /// <param name="p1">Line point 1</param>
        /// <param name="p2">Line point 2</param>
        /// <param name="r">Rectangle</param>
        /// <returns></returns>
        public static bool LineCrossRectangle(Point p1, Point p2, Rectangle r)
        {
            // True if the segment crosses any of the four edges, or if it lies entirely inside,
            // where no edge is crossed.
            return LineIntersectsLine(p1, p2, new Point(r.X, r.Y), new Point(r.X + r.Width, r.Y)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y), new Point(r.X + r.Width, r.Y + r.Height)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X + r.Width, r.Y + r.Height), new Point(r.X, r.Y + r.Height)) ||
                   LineIntersectsLine(p1, p2, new Point(r.X, r.Y + r.Height), new Point(r.X, r.Y)) ||
                   (r.Contains(p1) && r.Contains(p2));
        }
        
        private static bool LineIntersectsLine(Point l1p1, Point l1p2, Point l2p1, Point l2p2)
        {
            // r is the position of the crossing along the first segment and s along the second;
            // both must lie in 0..1. For (0,0)-(2,2) against (0,2)-(2,0): q = −4 and d = −8, so r
            // = 0.5, and s = 0.5 too, a crossing at (1,1).
            float q = (l1p1.Y - l2p1.Y)*(l2p2.X - l2p1.X) - (l1p1.X - l2p1.X)*(l2p2.Y - l2p1.Y);
            float d = (l1p2.X - l1p1.X)*(l2p2.Y - l2p1.Y) - (l1p2.Y - l1p1.Y)*(l2p2.X - l2p1.X);

            // d is 0 for parallel or collinear segments, which are reported as not crossing even
            // when they overlap.
            if (d == 0)
            {
                return false;
            }

            var r = q/d;

            q = (l1p1.Y - l2p1.Y)*(l1p2.X - l1p1.X) - (l1p1.X - l2p1.X)*(l1p2.Y - l1p1.Y);
            var s = q/d;

            if (r < 0 || r > 1 || s < 0 || s > 1)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Interpolates along the arc between two directions; Acos of the dot product assumes
        /// unit-length inputs. From (1,0) to (0,1) at step 0.5, theta is π/2 and both weights are
        /// sin(π/4), giving about (0.707, 0.707).
        /// </summary>
        public static Vector2 Slerp(Vector2 from, Vector2 to, float step)
        {
            if (step == 0) return from;
            if (from == to || step == 1) return to;
            double theta = Math.Acos(Vector2.Dot(from, to));
            if (theta == 0) return to;
            double sinTheta = Math.Sin(theta);
            return (float) (Math.Sin((1 - step)*theta)/sinTheta)*from + (float) (Math.Sin(step*theta)/sinTheta)*to;
        }
        
        public static float LookTo(this Vector2 from, Vector2 target)
        {
            var d = target - from;
            // Adding 90° makes a target directly above (smaller Y) give 0, and a target to the
            // right give π/2.
            return (float) Math.Atan2(d.Y, d.X) + MathHelper.ToRadians(90f);
        }

        public static Rectangle ScaleRectange(this Rectangle rect, Vector2 scale)
        {
            // Keeps the position and scales only the size, truncating: 10×10 scaled by 1.55
            // becomes 15×15.
            return new Rectangle(rect.X, rect.Y, (int)(rect.Width * scale.X), (int)(rect.Height * scale.Y));
        }

        public static Vector2 SnapToLeftTopDrawMode(this Vector2 vector2, DrawMode drawMode)
        {
            // The Snap methods shift a point by one padding width or height toward the named side,
            // matching DrawModeExtend, where the left edge is −PaddingWidth.
            return vector2 + new Vector2(-drawMode.PaddingWidth, -drawMode.PaddingHeight);
        }
        
        public static Vector2 SnapToTightTopDrawMode(this Vector2 vector2, DrawMode drawMode)
        {
            return vector2 + new Vector2(drawMode.PaddingWidth, -drawMode.PaddingHeight);
        }

        public static Vector2 SnapToLeftBottomDrawMode(this Vector2 vector2, DrawMode drawMode)
        {
            return vector2 + new Vector2(-drawMode.PaddingWidth, drawMode.PaddingHeight);
        }

        public static Vector2 SnapToRightBottomDrawMode(this Vector2 vector2, DrawMode drawMode)
        {
            return vector2 + new Vector2(drawMode.PaddingWidth, drawMode.PaddingHeight);
        }


        public static Vector2 SnapToLeftDrawMode(this Vector2 vector2, DrawMode drawMode)
        {
            return vector2 + new Vector2(-drawMode.PaddingWidth, 0);
        }

        public static Vector2 SnapToRightDrawMode(this Vector2 vector2, DrawMode drawMode)
        {
            return vector2 + new Vector2(drawMode.PaddingWidth, 0);
        }

        public static Vector2 SnapToTopDrawMode(this Vector2 vector2, DrawMode drawMode)
        {
            vector2.Y -= drawMode.PaddingHeight;
            return vector2;
        }

        public static Vector2 SnapBottomDrawMode(this Vector2 vector2, DrawMode drawMode)
        {
            vector2.Y += drawMode.PaddingHeight;
            return vector2;
        }
    }
}
