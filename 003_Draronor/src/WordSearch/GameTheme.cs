/*
 * Content paths of the game's bitmap font assets, kept as constants so every screen loads fonts by
 * the same names.
 */
namespace WordSearch
{
    public class GameTheme
    {
        public const string EFFRA_72_WHITE = "fonts/effra72white";
        public const string EFFRA_48_WHITE = "fonts/effra48white";
        public const string EFFRA_30_WHITE = "fonts/effra30white";
        public const string EFFRA_72_UI = "fonts/effra72ui";
        public const string EFFRA_48 = "fonts/effra72";
        public const string EFFRA_100_TITLE = "fonts/effra100title";
    }
}
