/*
 * Base element holding the transform and appearance that tweens and subclasses write; Update and
 * Draw are empty virtual hooks for subclasses.
 */
using System;
using Microsoft.Xna.Framework;
using Draronor;
using MonoStrap.UI;

namespace MonoStrap.UI.View
{
	/// <summary>
	/// Container of resource 
	/// </summary>
	public class SceneNode
	{
		public String Name;

		public SceneNode Parent;

		public Vector2 Position;

		/// <summary>
		/// Relative center of the graphic
		/// ex: (0.5f, 0.5f ) is center
		/// </summary>
		public Vector2 Origin;

		/// <summary>
		/// Offset will added to position and be used as draw position
		/// </summary>
		public Vector2 Offset;

		public Vector2 Scale = Vector2.One;

		/// <summary>
		/// Radians; Rotate tweens convert their degree values before storing them here.
		/// </summary>
		public float Rotation;

		public Color Color = Color.White;

		public float Opacity = 1f;

		/// <summary>
		/// Should be draw
		/// </summary>
		public bool Visible = true;

		/// <summary>
		/// Sprite animation tweens write frames here, and SceneLabel uses its size as the text box.
		/// </summary>
		public Rectangle? SourceRectangle;

		public int Frame;

		public virtual void Update(TimeSpan gameTime) { }

		public virtual void Draw(DraronorSpriteBatch batch) { }
	}
}
