namespace GameCore.Boards
{
    /// <summary>
    /// The size of a game board: 15 columns by 12 rows.
    /// </summary>
    public static class BoardSize
    {
        public const int COLS = 15;
        public const int ROWS = 12;
    }
}
