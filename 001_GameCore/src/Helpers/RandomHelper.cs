using System;

namespace GameCore.Helpers
{
    /// <summary>
    /// One random source for the game. Boards are built on a background task while the UI also
    /// draws numbers, so the shared thread-safe instance is used.
    /// </summary>
    public static class RandomHelper
    {
        public static readonly Random RandomSeed = Random.Shared;

        /// <summary>
        /// A number from min up to but not including max.
        /// </summary>
        public static int RandomIntNumber(int min, int max)
        {
            return RandomSeed.Next(min, max);
        }
    }
}
