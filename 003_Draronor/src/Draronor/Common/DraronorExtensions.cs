/*
 * Small geometry helpers for XNA vector and texture types, plus an in-place list shuffle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace Draronor.Common
{
    public static class DraronorExtensions
    {
        public static Vector2 ToVector2(this Point point)
        {
            return new Vector2(point.X, point.Y);
        }

        public static Vector2 GetOrigin(this Texture2D tex)
        {
            // Half of each dimension, so a 33 by 20 texture gives (16.5, 10).
            return new Vector2(tex.Width, tex.Height) / 2;
        }

        public static float AngleFromDirection(Vector2 dir)
        {
            // Radians from Atan2, from -π to π; a zero vector gives 0.
            return (float)Math.Atan2(dir.Y, dir.X);
        }

        public static Vector2 GetPositionAtCircle(float angleDegrees, float radius)
        {
            float xPos = 0;
            float yPos = 0;
            float angle = 0;

            // Degrees become radians, so 90 degrees with radius 10 gives about (0, 10).
            angle = (float)(angleDegrees * Math.PI / 180);

            xPos = (float)(radius * Math.Cos(angle));
            yPos = (float)(radius * Math.Sin(angle));

            return new Vector2(xPos, yPos);
        }

        public static void Shuffle<T>(this IList<T> list, Random radom)
        {
            int n = list.Count;
            // Fisher–Yates from the end: each step swaps position n with a random index from 0 to
            // n inclusive.
            while (n > 1)
            {
                n--;
                int k = radom.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
