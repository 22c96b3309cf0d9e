/*
 * Signature for an asset-loading callback that receives the game and its ContentManager.
 */
using Microsoft.Xna.Framework.Content;

namespace Draronor
{
    public delegate void AssetLoad(JalviNo game, ContentManager content);
}
