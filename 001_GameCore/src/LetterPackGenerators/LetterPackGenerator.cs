using GameCore.Helpers;

namespace GameCore.LetterPackGenerators
{
    /// <summary>
    /// Letters for the cells no word uses: lowercase a to z, the letters the board draws.
    /// </summary>
    public static class LetterPackGenerator
    {
        public const string LETTERS = "abcdefghijklmnopqrstuvwxyz";

        public static char GetRandomLetter()
        {
            return LETTERS[RandomHelper.RandomIntNumber(0, LETTERS.Length)];
        }
    }
}
