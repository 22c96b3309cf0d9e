namespace GameCore
{
    /// <summary>
    /// A word placed on the board, read from StartPoint to EndPoint along Direction. Compared by
    /// reference, so two words with the same text stay distinct.
    /// </summary>
    public class Word
    {
        public char[] WordArray { get; private set; }
        public GridPoint StartPoint { get; private set; }
        public GridPoint EndPoint { get; private set; }
        public GridDirection Direction { get; private set; }
        public int CrossScore { get; set; }
        public bool IsSelected { get; set; }

        public Word(string word, GridPoint startPoint, GridPoint endPoint, GridDirection direction)
        {
            WordArray = word.ToCharArray();
            StartPoint = startPoint;
            EndPoint = endPoint;
            Direction = direction;
        }

        /// <summary>
        /// Stores the cell where the player started reading the word. Direction follows the two
        /// points, so a palindrome found backwards is saved the way it was found.
        /// </summary>
        public void SetStartPoint(GridPoint startPoint)
        {
            StartPoint = startPoint;
            UpdateDirection();
        }

        public void SetEndPoint(GridPoint endPoint)
        {
            EndPoint = endPoint;
            UpdateDirection();
        }

        private void UpdateDirection()
        {
            // Equal points give no direction, so the previous one is kept.
            if (StartPoint != EndPoint)
            {
                Direction = Board.GetDirectionBetween(StartPoint, EndPoint);
            }
        }

        public override string ToString()
        {
            return new string(WordArray);
        }

        public string ToUpperString()
        {
            return ToString().ToUpperInvariant();
        }
    }
}
