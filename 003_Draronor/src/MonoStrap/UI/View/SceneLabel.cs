/*
 * Draws a text string wrapped and centered in a box whose size comes from SourceRectangle and
 * whose center is the node's Position.
 */
using System;
using Microsoft.Xna.Framework;
using Draronor;
using MonoStrap.UI;

namespace MonoStrap.UI.View
{
	public class SceneLabel : SceneNode
	{
		public String Text;
		public BMFont Font;

		public SceneLabel(String text, Rectangle wrapRect, BMFont font) : base()
		{
			SourceRectangle = wrapRect;
			Text = text;
			Font = font;
		}

		public override void Draw(DraronorSpriteBatch batch) 
		{			
			// The box is Position minus half its size: Position (100, 50) with a 200×40 box gives
			// the rectangle (0, 30, 200, 40). Scale, Rotation and Opacity play no part here.
			batch.DrawWrappedString(Text, new Rectangle((int)(Position.X - SourceRectangle.Value.Width / 2f), (int)(Position.Y - SourceRectangle.Value.Height / 2f),SourceRectangle.Value.Width,SourceRectangle.Value.Height), FontMode.Center, VerticalAlign.Center, Color, true, Font);
		}
	}
}
