/*
 * Shorter forms of PlatformHelper calls.
 */
namespace Draronor
{
    public static class PlatformHelperExtensions
    {
        /// <summary>
        /// Shows the instructions page over the whole screen except a band of marginTop at the
        /// top, where the screen keeps its own controls.
        /// </summary>
        public static void ShowInstructions(this PlatformHelper platformHelper, double marginTop)
        {
            platformHelper.ShowInstructions(0, marginTop, 0, 0);
        }
    }
}
