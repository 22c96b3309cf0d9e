/*
 * Links game components to the game model and draws translucent overlays over the text areas of a
 * draw mode's buttons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draronor;

namespace MonoStrap.MonoStrap.Extension
{
    public static class DraronorComponentExtensions
    {
        public static T GetGameModel<T>(this JalviNo game) where T : JalviNoComponent
        {
            // Looks the component up under the "gameModel" key; the `as` cast returns null if it
            // is not a T.
            return game["gameModel"] as T;
        }

        public static bool IsLandscapeMode(this JalviNoComponent gameComponent, DrawMode landScape)
        {
            return gameComponent.DrawMode == landScape;
        }


        public static void DrawButtonsRectanglesArea(this JalviNoComponent component, DraronorSpriteBatch batch, JalviNo game)
        {
            DrawRectangle(batch, component.DrawMode, game);
        }


        /// <summary>
        /// Does nothing for a null mode. Only buttons with a TextRectangle get an overlay.
        /// </summary>
        public static void DrawRectangle(DraronorSpriteBatch batch, DrawMode mode, JalviNo game)
        {
            if (mode == null)
            {
                return;
            }

            foreach (GameButton button in mode.Buttons)
            {
                Texture2D tex = AssetHelper.GetTexture(button.ButtonTex);
                if (button.TextRectangle.HasValue)
                {
                    // TextRectangle is relative to the top-left of the button texture centered on
                    // Center, with integer halving: Center.X 100, texture width 51, Left 10 gives
                    // 100 − 25 + 10 + 0.5 = 85.5, truncated to 85.
                    Rectangle rect = new Rectangle((int)(button.Center.X - tex.Width / 2 + button.TextRectangle.Value.Left + 0.5f), (int)(button.Center.Y - tex.Height / 2 + button.TextRectangle.Value.Top + 0.5f),
                        button.TextRectangle.Value.Width, button.TextRectangle.Value.Height);

                    // Black scaled by 0.3 gives a translucent shade.
                    game.Util.DrawRectangle(batch, rect, Color.Black * 0.3f);
                }
            }
        }
     
    }
}
