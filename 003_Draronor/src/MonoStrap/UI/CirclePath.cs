/*
 * An arc around Center for MoveCircle tweens: Place puts a node at the angle StartAngle +
 * (StopAngle - StartAngle) * ratio, in degrees. Angle 0 is to the right of the centre and 90 below
 * it (screen Y grows downward); when StartFromRight is false the arc is mirrored, so angle 0 is
 * to the left.
 */
using System;
using Microsoft.Xna.Framework;
using MonoStrap.UI.View;

namespace MonoStrap.UI
{
	public class CirclePath
	{
		public float StartAngle;
		public float StopAngle;
		public float Radius;
		public Vector2 Center;
		public bool StartFromRight = true;

		public void Place(SceneNode node, float ratio)
		{
			float angle = StartAngle + (StopAngle - StartAngle) * ratio;
			Vector2 offset = Tweener.GetPositionAtCircle(angle, Radius);

			if (!StartFromRight)
			{
				offset.X = -offset.X;
			}

			node.Position = Center + offset;
		}
	}
}
