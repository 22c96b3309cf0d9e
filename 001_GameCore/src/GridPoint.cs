namespace GameCore
{
    /// <summary>
    /// A board cell: X is the column, Y the row (growing downward). Direction and Score carry a
    /// candidate placement; equality compares X and Y only.
    /// </summary>
    public struct GridPoint
    {
        public int X;
        public int Y;
        public GridDirection Direction;
        public int Score;

        public GridPoint(int x, int y)
        {
            X = x;
            Y = y;
            Direction = GridDirection.Right;
            Score = 0;
        }

        public static GridPoint operator +(GridPoint a, GridPoint b)
        {
            return new GridPoint(a.X + b.X, a.Y + b.Y);
        }

        public static GridPoint operator -(GridPoint a, GridPoint b)
        {
            return new GridPoint(a.X - b.X, a.Y - b.Y);
        }

        // Points built by + and - carry the default Direction, so only the cell is compared.
        public static bool operator ==(GridPoint a, GridPoint b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(GridPoint a, GridPoint b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is GridPoint && this == (GridPoint)obj;
        }

        public override int GetHashCode()
        {
            return (X * 397) ^ Y;
        }
    }
}
