/*
 * A Bezier curve over a list of control points, for MoveBezier tweens: it starts at the first
 * point, ends at the last and is pulled toward the ones between. Place puts a node at t from 0
 * to 1.
 */
using System;
using Microsoft.Xna.Framework;
using MonoStrap.UI.View;

namespace MonoStrap.UI
{
	public class BezierPath
	{
		public Vector2[] Points;

		public BezierPath(Vector2[] points)
		{
			Points = points;
		}

		public void Place(SceneNode node, float t)
		{
			node.Position = GetPosition(t);
		}

		/// <summary>
		/// De Casteljau: the points are blended pairwise at t until one is left. With (0,0),
		/// (100,100), (200,0), t 0.5 gives (100,50).
		/// </summary>
		public Vector2 GetPosition(float t)
		{
			if (Points == null || Points.Length == 0)
			{
				return Vector2.Zero;
			}

			t = MathHelper.Clamp(t, 0f, 1f);

			Vector2[] work = (Vector2[])Points.Clone();

			for (int count = work.Length - 1; count > 0; count--)
			{
				for (int i = 0; i < count; i++)
				{
					work[i] = Vector2.Lerp(work[i], work[i + 1], t);
				}
			}

			return work[0];
		}
	}
}
