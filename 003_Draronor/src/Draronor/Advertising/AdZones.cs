/*
 * The ad zone ids of this game, as registered by MainActivity and shown by the screens.
 */
namespace Draronor.Advertising
{
    public static class InterstitialAdZone
    {
        public const int GameOver = 0;
    }

    public static class VideoAdZone
    {
        public const int DailyPuzzle = 0;
        public const int WordHint = 1;
    }
}
