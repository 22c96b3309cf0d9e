using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using GameCore.Interfaces;

namespace WordSearch.Helpers
{
    /// <summary>
    /// Reads word lists from the game's content through MonoGame's TitleContainer.
    /// </summary>
    public class MonoGameFileLoader : IFileLoader
    {
        /// <summary>
        /// Returns the trimmed lines that CanAddLine accepts, in file order.
        /// </summary>
        public List<string> LoadFileLines(string path)
        {
            List<string> lines = new List<string>();

            using (Stream stream = TitleContainer.OpenStream(path))
            using (StreamReader reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (CanAddLine(line))
                    {
                        lines.Add(line);
                    }
                }
            }

            return lines;
        }

        /// <summary>
        /// Only words of lowercase a-z count, because the board draws its letters from the a-z
        /// sprite sheet. Names (capitalised), possessives and accented words are left out.
        /// </summary>
        public bool CanAddLine(string line)
        {
            if (line == null)
            {
                return false;
            }

            line = line.Trim();
            if (line.Length == 0)
            {
                return false;
            }

            foreach (char c in line)
            {
                if (c < 'a' || c > 'z')
                {
                    return false;
                }
            }

            return true;
        }
    }
}
