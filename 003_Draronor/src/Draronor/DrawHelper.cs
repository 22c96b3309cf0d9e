/*
 * Static and extension helpers that turn centres, sizes and textures into integer rectangles and
 * draw textures or wrapped text through DraronorSpriteBatch. Texture and font names are looked up
 * through AssetHelper. Every float coordinate is cast to int, which truncates toward zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Draronor
{
	public static class DrawHelper
	{
		/// <summary>
		/// Returns the drawable area with its padding plus one extra pixel on every side. Example:
		/// BaseWidth 480 and PaddingWidth 40 give X = -41 and Width = 480 + 80 + 2 = 562.
		/// </summary>
		public static Rectangle Bounds(this DrawMode drawMode)
		{
			return new Rectangle
			(
				(int)(-drawMode.PaddingWidth) - 1,
				(int)(-drawMode.PaddingHeight) - 1,
				(int)(drawMode.BaseWidth + drawMode.PaddingWidth * 2f + 2f),
				(int)(drawMode.BaseHeight + drawMode.PaddingHeight * 2f + 2f)
			);
		}

		/// <summary>
		/// Example: centre (100, 50) and size 31 by 20 give X = (int)84.5 = 84 and Y = 40, so odd
		/// sizes sit half a pixel left of true centre; negative values also truncate toward zero,
		/// so -0.5 becomes 0.
		/// </summary>
		public static Rectangle CenterRect(Vector2 center, float width, float height)
		{
			return new Rectangle
			(
				(int)(center.X - width / 2f),
				(int)(center.Y - height / 2f),
				(int)width,
				(int)height
			);
		}

		public static Rectangle CenterRect(float centerX, float centerY, float width, float height)
		{
			return new Rectangle
			(
				(int)(centerX - width / 2f),
				(int)(centerY - height / 2f),
				(int)width,
				(int)height
			);
		}

		/// <summary>
		/// Looks the texture up by name on every call and centres it at its unscaled size.
		/// </summary>
		public static Rectangle CenterRect(Vector2 center, string asset)
		{
			Texture2D texture = AssetHelper.GetTexture(asset);
			return CenterRect(center, texture.Width, texture.Height);
		}

		public static Rectangle CenterRect(Vector2 center, Texture2D texture)
		{
			return CenterRect(center, texture.Width, texture.Height);
		}

		public static Rectangle CenterRect(Vector2 center, Vector2 size)
		{
			return CenterRect(center, size.X, size.Y);
		}

		/// <summary>
		/// Scales the texture around its centre. Example: a 64 by 64 texture at (200, 200) with
		/// scale 0.5 fills a 32 by 32 rectangle at (184, 184).
		/// </summary>
		public static void DrawAssetCentered(this DraronorSpriteBatch batch, Texture2D texture, Vector2 position, float scale,
			Color color)
		{
			var dest = CenterRect(position, texture.Width * scale, texture.Height * scale);
			batch.Draw(texture, dest, color);
		}

		/// <summary>
		/// Same as the overload above, but looks the texture up by name and always draws in white.
		/// </summary>
		public static void DrawAssetCentered(this DraronorSpriteBatch batch, string asset, Vector2 position, float scale)
		{
			Texture2D texture = AssetHelper.GetTexture(asset);
			var dest = CenterRect(position, texture.Width * scale, texture.Height * scale);
			batch.Draw(texture, dest, Color.White);
		}

		/// <summary>
		/// Uses white when no colour is given and always centres vertically, then looks the font up
		/// by name and hands off to the batch's own DrawWrappedString.
		/// </summary>
		public static void DrawWrappedString(this DraronorSpriteBatch batch, string text, Rectangle rect,
			string font, bool multiline = false, FontMode fontMode = FontMode.Center, Color? color = null)
		{
			batch.DrawWrappedString(text, rect, fontMode, VerticalAlign.Center, color.HasValue ? color.Value : Color.White, multiline, AssetHelper.GetBMFont(font));
		}

		/// <summary>
		/// Draws a set of prepared calls with one font; the list is copied into an array for the
		/// batch call.
		/// </summary>
		public static void DrawWrappedString(this DraronorSpriteBatch batch, string font, List<WrappedTextCall> texts)
		{
			batch.DrawWrappedString(AssetHelper.GetBMFont(font), texts.ToArray());
		}

		/// <summary>
		/// Builds a call with no font; the font is supplied later, when the call goes through the
		/// list overload above.
		/// </summary>
		public static WrappedTextCall CreateWrappedString(string text, Rectangle rect,
			bool multiline = false, FontMode fontMode = FontMode.Center, Color? color = null)
		{
            return new WrappedTextCall()
            {
                str = text,
                rect = rect,
                multiline = multiline,
                color = color.HasValue ? color.Value : Color.White,
                vAlign = VerticalAlign.Center,
                hAlign = fontMode
            };
		}

		public static Rectangle Rect(float x, float y, float width, float height)
		{
			return new Rectangle((int)x, (int)y, (int)width, (int)height);
		}

		/// <summary>
		/// Width and height are the differences between the corners, so swapped corners give a
		/// negative size. Example: (10, 20) to (50, 80) gives 40 by 60.
		/// </summary>
		public static Rectangle Rect(Vector2 topLeft, Vector2 bottomRight)
		{
			return Rect(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
		}

		public static Vector2 TopLeft(this Rectangle rect)
		{
			return new Vector2(rect.Left, rect.Top);
		}

		public static Vector2 BottomRight(this Rectangle rect)
		{
			return new Vector2(rect.Right, rect.Bottom);
		}

		/// <summary>
		/// The offset is added before truncating, so a rectangle at (10, 10) offset by (0.7, -0.7)
		/// lands at (10, 9).
		/// </summary>
		public static Rectangle Offseted(this Rectangle rect, Vector2 offset)
		{
			return Rect(rect.X + offset.X, rect.Y + offset.Y, rect.Width, rect.Height);
		}

		/// <summary>
		/// Looks the texture up by name and passes it, with the colour, to a DrawAssetCentered that
		/// takes no scale.
		/// </summary>
		public static void DrawAssetCentered(this DraronorSpriteBatch batch, string texture, Vector2 position)
		{
			batch.DrawAssetCentered(AssetHelper.GetTexture(texture), position, Color.White);
		}

		public static void DrawAssetCentered(this DraronorSpriteBatch batch, string texture, Vector2 position, Color color)
		{
			batch.DrawAssetCentered(AssetHelper.GetTexture(texture), position, color);
		}
	}
}
