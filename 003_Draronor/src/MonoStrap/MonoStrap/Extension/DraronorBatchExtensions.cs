/*
 * Drawing helpers for DraronorSpriteBatch: a title screen with a message, texture drawing centered
 * on a position, and an outline around the game screen area. The centered overloads pass the
 * midpoint of the texture, or of the given source rectangle, as the origin, so rotation and scale
 * act about that center.
 */
using Draronor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace MonoStrap.MonoStrap.Extension
{
    public static class DraronorBatchExtensions
    {


        public static void DrawSnapTitle(DraronorSpriteBatch batch, JalviNo game, DrawMode drawMode)
        {

            game.GraphicsDevice.Clear(new Color(27, 55, 46));

            Texture2D titleImage = AssetHelper.GetTexture("title");
            // Scales the image to the full base width and keeps its aspect ratio, adding 0.5 to
            // round; a 640x400 image at width 320 gives 200.
            int height = (int)(((float)drawMode.BaseWidth / (float)titleImage.Width * (float)titleImage.Height) + 0.5f);
            // Centers the image vertically; a base height of 480 and an image height of 200 put
            // its top at 140.
            batch.Draw(titleImage, new Rectangle(0, (drawMode.BaseHeight - height) / 2, drawMode.BaseWidth, height), Color.White);
            batch.DrawWrappedString(game.GetResourceString("SnapMessage"), new Rectangle(20, 480, 280, 50), FontMode.Center, VerticalAlign.Center, Color.White, true, new BMFont[] { AssetHelper.GetBMFont("fonts/effra40") });


           
        }

        public static void DrawAssetCentered(this DraronorSpriteBatch batch, Texture2D texture, Vector2 position, Color color, float scale = 1f, float rotation = 0f)
        {
            batch.Draw(texture, position, null, color, rotation, GetCenter(texture.Bounds), scale, SpriteEffects.None, 0f);
        }
        public static void DrawAssetCentered(this DraronorSpriteBatch batch, Texture2D texture, Vector2 position, Color color, Vector2 scale, float rotation = 0f)
        {
            batch.Draw(texture, position, null, color, rotation, GetCenter(texture.Bounds), scale, SpriteEffects.None, 0f);
        }
        public static void DrawAssetCentered(this DraronorSpriteBatch batch, Texture2D texture, Vector2 position, Rectangle rect, Color color, float scale = 1f, float rotation = 0f)
        {
            // The origin comes from the source rectangle rather than the whole texture, so only
            // the chosen region is centered on the position.
            batch.Draw(texture, position, rect, color, rotation, GetCenter(rect), scale, SpriteEffects.None, 0f);
        }

        public static Vector2 GetCenter(this Rectangle rect)
        {
            // Float division keeps half pixels, so a width of 5 gives 2.5.
            return new Vector2((rect.Width / 2f), (rect.Height / 2f));
        }


        public static void DrawWholeGameScreenRectangle(this DraronorSpriteBatch batch, JalviNo game, DrawMode drawMode, Color color)
        {
            // Grows the screen bounds by 5 pixels on each side, which adds 10 to both the width
            // and the height.
            game.Util.DrawRectangle(batch, new Rectangle(
                 (int)drawMode.ScreenTopLeft.X - 5,
                 (int)drawMode.ScreenTopLeft.Y - 5,
                 (int)(drawMode.ScreenBottomRight.X - drawMode.ScreenTopLeft.X + 10),
                 (int)(drawMode.ScreenBottomRight.Y - drawMode.ScreenTopLeft.Y + 10)),
                 color);
        }


    }
}
