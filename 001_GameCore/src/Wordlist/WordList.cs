using System.Collections.Generic;
using System.Linq;
using GameCore.Interfaces;

namespace GameCore.Wordlist
{
    /// <summary>
    /// Reads a word list through a file loader, keeping only the lines it accepts as words.
    /// </summary>
    public static class WordList
    {
        public static List<string> Load(IFileLoader fileLoader, string path)
        {
            return fileLoader.LoadFileLines(path).Where(fileLoader.CanAddLine).ToList();
        }
    }
}
