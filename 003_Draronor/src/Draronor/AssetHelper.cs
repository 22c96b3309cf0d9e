/*
 * Loads the game's asset list one entry per call so a loading screen can show progress, and keeps
 * every loaded object in one dictionary by key. DefineAssets must run first to supply the game and
 * the list. LoadOne then either loads an entry through DoLoadAsset or parks it in onDemand. Demand
 * loads a parked entry later and moves it to demandedAssets, and UnDemand disposes it and parks it
 * again. The typed getters read the shared dictionary.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;
using Draronor;
using System.IO;

namespace Draronor
{
    public static class AssetHelper
    {
        /// <summary>
        /// Position of the next entry in assets; it only grows, and it drives PercentLoaded and
        /// Loaded.
        /// </summary>
        static int index = 0;
        static JalviNo game;
        /// <summary>
        /// Keyed by asset key, except sound effects, which are stored once per instance under the
        /// key with the instance number appended.
        /// </summary>
        static Dictionary<string, object> data = new Dictionary<string, object>();
        /// <summary>
        /// A Demand entry sits in at most one of onDemand and demandedAssets at a time; other
        /// entries are in neither.
        /// </summary>
        static Dictionary<string, Asset> onDemand = new Dictionary<string, Asset>();
        static Dictionary<string, Asset> demandedAssets = new Dictionary<string, Asset>();

        static List<Asset> assets;

        public static bool DoneFirstLoad { get; private set; }

        public static void DefineAssets(JalviNo curGame, List<Asset> curAssets)
        {
            assets = curAssets;
            game = curGame;
        }

        public static int PercentLoaded
        {
            // Integer percentage rounded down: with 12 assets and index 3 it returns 25, and it
            // reaches 100 once every entry is processed.
            get { return (100 * index) / assets.Count; }
        }

        public static bool Loaded
        {
            get { return index >= assets.Count; }
        }

        /// <summary>
        /// Instance keys append the number, so key "Click" with i 1 reads "Click1". A missing key
        /// returns null, whereas the getters below use the indexer and throw KeyNotFoundException.
        /// </summary>
        public static SoundEffectInstance GetSoundEffectInstance(string key, int i = 0)
        {
            key += i.ToString();
            object obj = null;
            data.TryGetValue(key, out obj);
            return obj as SoundEffectInstance;
        }

        public static Song GetSong(string key)
        {
            return data[key] as Song;
        }

        public static Texture2D GetTexture(string key)
        {
            object obj = data[key];
            return obj != null ? obj as Texture2D : null;
        }

        public static SpriteFont GetFont(string key)
        {
            return data[key] as SpriteFont;
        }

        public static BMFont GetBMFont(string key)
        {
            return data[key] as BMFont;
        }

        public static Model GetModel(string key)
        {
            return data[key] as Model;
        }

        public static T Get<T>(string key) where T : class
        {
            return data[key] as T;
        }

        /// <summary>
        /// Copies the rest of the stream into a MemoryStream in 1500-byte reads until Read returns
        /// 0, then rewinds the copy to the start. The source stream is left at its end and is not
        /// closed here.
        /// </summary>
        public static Stream CacheStream(Stream stream)
        {
            // See: http://stackoverflow.com/questions/221925/creating-a-memorystream-from-a-filestream
            int bufferSize = 1500;
            Stream outStream;
            outStream = new MemoryStream();
            byte[] buffer = new byte[bufferSize];
            int bytesRead = 0;
            while ((bytesRead = stream.Read(buffer, 0, bufferSize)) != 0)
            {
                outStream.Write(buffer, 0, bytesRead);
            }

            outStream.Seek(0, System.IO.SeekOrigin.Begin);
            return outStream;
        }

        /// <summary>
        /// Returns true only once the list is exhausted, so a loop can call it until it returns
        /// true. Demand entries are only recorded here, not loaded.
        /// </summary>
        public static bool LoadOne()
        {
            if (index >= assets.Count)
            {
                return true;
            }

            Asset asset = assets[index];
            if (asset.LoadType == LoadType.Demand)
            {
                onDemand[asset.Key] = asset;
            }
            else
            {
                DoLoadAsset(asset);
            }

            index++;

            // While only PreLoad entries have been processed, DoneFirstLoad stays false. The first
            // entry of any other type, even a Demand one, sets it, and nothing here clears it.
            if (asset.LoadType != LoadType.PreLoad)
                DoneFirstLoad = true;

            return false;
        }

        /// <summary>
        /// Returns false for keys not parked in onDemand, including keys already demanded, so a
        /// second Demand does not reload.
        /// </summary>
        public static bool Demand(string key)
        {
            if (onDemand.ContainsKey(key))
            {
                DoLoadAsset(onDemand[key]);
                demandedAssets[key] = onDemand[key];
                onDemand.Remove(key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reverses Demand: drops the object from data, parks the Asset again so a later Demand
        /// reloads it, and disposes the sound effect instances, which the content manager does not
        /// cache.
        /// </summary>
        public static bool UnDemand(string key)
        {
            if (!demandedAssets.ContainsKey(key))
            {
                return false;
            }

            Asset asset = demandedAssets[key];
            onDemand[key] = asset;
            demandedAssets.Remove(key);
            // Only the effect instances, stored as DoLoadAsset numbers them, belong to this entry;
            // what game.Content loaded stays cached there and is handed out again on the next
            // Demand.
            if (asset.Type == typeof(SoundEffect))
            {
                for (int i = 0; i < asset.NumInstances; i++)
                {
                    ((IDisposable)data[key + i.ToString()]).Dispose();
                    data.Remove(key + i.ToString());
                }
            }
            else
            {
                data.Remove(key);
            }

            return true;
        }

        private static void DoLoadAsset(Asset asset)
        {
            if (asset.Type == typeof(Texture2D))
            {
                data[asset.Key] = game.Content.Load<Texture2D>(asset.Key);
            }
            else if (asset.Type == typeof(BMFont))
            {
                // A BMFont reads its .fnt description from the Content folder, then gets a single
                // texture loaded by the platform helper under the same key.
                string path = "Content/" + asset.Key + ".fnt";
                BMFont font = BMFont.LoadFont(path, game);

                data[asset.Key] = font;
                Texture2D[] textures = { JalviNo.PlatformHelper.LoadTexture(asset.Key) };
                font.SetFontTextures(textures);
            }
            else if (asset.Type == typeof(Model))
            {
                data[asset.Key] = game.Content.Load<Model>(asset.Key);
            }
            else if (asset.Type == typeof(SpriteFont))
            {
                data[asset.Key] = game.Content.Load<SpriteFont>(asset.Key);
            }
            else if (asset.Type == typeof(Song))
            {
                data[asset.Key] = game.Content.Load<Song>(asset.Key);
            }
            else if (asset.Type == typeof(SoundEffect))
            {
                SoundEffect effect = game.Content.Load<SoundEffect>(asset.Key);
                // Stores NumInstances instances of one effect, numbered from 0.
                for (int i = 0; i < asset.NumInstances; i++)
                {
                    data[asset.Key + i.ToString()] = effect.CreateInstance();
                }
            }
            else if (asset.Type == typeof(System.Delegate))
            {
                // Callback entries do no loading of their own and put nothing into data here; the
                // callback receives the game and its content manager.
                asset.Call(game, game.Content);
            }
        }

        /// <summary>
        /// Draws one width-by-height cell, at column index and row row of the sheet, into a new
        /// transparent render target, then restores the default target; the caller owns the
        /// returned target. Example: index 2 and row 1 with 32x32 cells read the rectangle starting
        /// at (64, 32).
        /// </summary>
        private static Texture2D ExtractTile(Texture2D tileTex, int index, int row, int width, int height)
        {
            GraphicsDevice dev = tileTex.GraphicsDevice;

            RenderTarget2D finalTile = new RenderTarget2D(dev, width, height);
            dev.SetRenderTarget(finalTile);
            dev.Clear(Color.Transparent);

            DraronorSpriteBatch sprite = new DraronorSpriteBatch(dev);
            sprite.Begin();
            sprite.Draw(tileTex, new Vector2(0f, 0f), new Rectangle(index * width, row * height, width, height), Color.White);
            sprite.End();
            dev.SetRenderTarget(null);

            return finalTile;
        }
    }

}
