using System;

namespace GameCore.Helpers
{
    /// <summary>
    /// One random source for the game.
    /// </summary>
    public static class RandomHelper
    {
        public static readonly Random RandomSeed = new Random();

        /// <summary>
        /// A number from min up to but not including max.
        /// </summary>
        public static int RandomIntNumber(int min, int max)
        {
            return RandomSeed.Next(min, max);
        }
    }
}
