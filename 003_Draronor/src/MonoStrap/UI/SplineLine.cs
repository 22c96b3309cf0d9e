/*
 * A smooth path through a list of points (Catmull-Rom), for MoveSpline tweens: Place puts a
 * node at t from 0 (first point) to 1 (last point), each segment between two neighbouring
 * points taking an equal share of t.
 */
using System;
using Microsoft.Xna.Framework;
using MonoStrap.UI.View;

namespace MonoStrap.UI
{
	public class SplineLine
	{
		public Vector2[] Points;

		public SplineLine(Vector2[] points)
		{
			Points = points;
		}

		public void Place(SceneNode node, float t)
		{
			node.Position = GetPosition(t);
		}

		/// <summary>
		/// With points A, B, C, t 0.5 is B, and t 0.25 lies on the curve between A and B. The end
		/// points are repeated as their own outer neighbours, so the curve starts at the first
		/// point and stops at the last.
		/// </summary>
		public Vector2 GetPosition(float t)
		{
			if (Points == null || Points.Length == 0)
			{
				return Vector2.Zero;
			}

			if (Points.Length == 1)
			{
				return Points[0];
			}

			t = MathHelper.Clamp(t, 0f, 1f);

			int segments = Points.Length - 1;
			float scaled = t * segments;
			int segment = Math.Min((int)scaled, segments - 1);
			float local = scaled - segment;

			Vector2 p0 = Points[Math.Max(segment - 1, 0)];
			Vector2 p1 = Points[segment];
			Vector2 p2 = Points[segment + 1];
			Vector2 p3 = Points[Math.Min(segment + 2, Points.Length - 1)];

			return Vector2.CatmullRom(p0, p1, p2, p3, local);
		}
	}
}
