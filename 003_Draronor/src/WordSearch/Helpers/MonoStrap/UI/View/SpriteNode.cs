using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draronor;

namespace WordSearch.Helpers.MonoStrap.UI.View
{
    /// <summary>
    /// A scene node that draws the texture named by Name, centred on Position.
    /// </summary>
    public class SpriteNode : global::MonoStrap.UI.View.SceneNode
    {
        public SpriteNode(string assetKey)
        {
            Name = assetKey;
            Origin = new Vector2(0.5f, 0.5f);
        }

        /// <summary>
        /// Origin is relative to the drawn size (the source rectangle, or else the whole texture).
        /// Opacity scales the colour.
        /// </summary>
        public override void Draw(DraronorSpriteBatch batch)
        {
            if (!Visible)
            {
                return;
            }

            Texture2D texture = AssetHelper.GetTexture(Name);
            Vector2 size = SourceRectangle.HasValue
                ? new Vector2(SourceRectangle.Value.Width, SourceRectangle.Value.Height)
                : new Vector2(texture.Width, texture.Height);

            batch.Draw(texture, Position + Offset, SourceRectangle, Color * Opacity, Rotation, Origin * size, Scale, SpriteEffects.None, 0f);
        }
    }
}
