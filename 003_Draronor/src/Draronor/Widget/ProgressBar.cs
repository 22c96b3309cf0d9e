/*
 * Draws a horizontal bar made of a centered background and three fill textures: a left cap, a
 * middle stretched by progress and a right cap placed where the middle ends.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor.Widget
{
    public class ProgressBar
    {
        public Vector2 size;
        public string background;
        public string left;
        public string middle;
        public string right;

        public Vector2 center;
        public float progress;

        public ProgressBar(Vector2 size, string background, string left, string middle, string right)
        {
            this.size = size;
            this.background = background;
            this.left = left;
            this.right = right;
            this.middle = middle;
        }

        public void Draw(DraronorSpriteBatch batch)
        {
            Texture2D leftAsset = AssetHelper.GetTexture(left);
            Texture2D middleAsset = AssetHelper.GetTexture(middle);
            Texture2D rightAsset = AssetHelper.GetTexture(right);

            Rectangle leftRect = DrawHelper.Rect(center.X - size.X / 2, center.Y - size.Y / 2 + 3, leftAsset.Width, size.Y);

            // The caps keep their texture widths and the middle takes the rest. Example: size.X
            // 200 with caps 10 wide gives 180, so progress 0.5 draws a middle 90 wide and the
            // right cap at the left edge plus 100.
            float middleWidth = size.X - leftAsset.Width - rightAsset.Width;
            Rectangle middleRect = DrawHelper.Rect(leftRect.Right, leftRect.Top, middleWidth * progress, size.Y);

            Rectangle rightRect = DrawHelper.Rect(middleRect.Right, middleRect.Top, rightAsset.Width, size.Y);

            batch.DrawAssetCentered(AssetHelper.GetTexture(background), center, Color.White);

            // At zero progress only the background is drawn, so the caps are hidden too.
            if (progress > 0)
            {
                batch.Draw(leftAsset, leftRect, Color.White);
                batch.Draw(middleAsset, middleRect, Color.White);
                batch.Draw(rightAsset, rightRect, Color.White);
            }
        }


    }
}
