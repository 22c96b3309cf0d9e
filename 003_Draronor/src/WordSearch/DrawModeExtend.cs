/*
 * Gives the edges and size of a DrawMode's full drawable area, which is the base area widened by
 * padding on each side.
 */
using Draronor;

namespace WordSearch
{
	public static class DrawModeExtend
	{
		public static float Left(this DrawMode drawMode)
		{
			return  - drawMode.PaddingWidth;
		}

		public static float Right(this DrawMode drawMode)
		{
			return drawMode.BaseWidth + drawMode.PaddingWidth;
		}

		public static float Width(this DrawMode drawMode)
		{
			// Base width 720 with padding 40 gives Left −40, Right 760 and Width 800.
			return drawMode.BaseWidth + drawMode.PaddingWidth * 2;
		}

		public static float Bottom(this DrawMode drawMode)
		{
			return drawMode.BaseHeight + drawMode.PaddingHeight;
		}

		public static float Height(this DrawMode drawMode)
		{
			return drawMode.BaseHeight + drawMode.PaddingHeight * 2;
		}
	}
}
