/*
 * Describes one entry of the list that AssetHelper walks: a content key with its type, load timing
 * and sound instance count, or a callback run instead of a load.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor
{
    public class Asset
    {
        public string Key;
        public System.Type Type;
        public AssetLoad Call;
        public LoadType LoadType;
        public int NumInstances;

        public Asset(AssetLoad loader)
        {
            Call = loader;
            // AssetHelper uses typeof(System.Delegate) as the marker for invoking Call instead of
            // loading by Key.
            Type = typeof(System.Delegate);
            LoadType = LoadType.Normal;
            NumInstances = 1;
        }

        public Asset(string key, System.Type type, LoadType loadType = LoadType.Normal, int numInstances = 1)
        {
            Key = key;
            Type = type;
            LoadType = loadType;
            NumInstances = numInstances;
        }
    }

}
