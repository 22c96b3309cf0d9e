using System.Collections.Generic;

namespace GameCore.BoardGenerators
{
    /// <summary>
    /// Base of the board generators: builds a filled board from a word list.
    /// </summary>
    public abstract class BoardGenerator
    {
        public abstract Board GenerateBoard(int colsCount, int rowsCount, int numberOfEmptySpaces, List<string> inputWords);

        /// <summary>
        /// A new unselected word whose end lies word.Length - 1 steps from the start along the
        /// direction.
        /// </summary>
        protected Word CreateWord(string word, GridPoint startPoint, GridDirection direction)
        {
            GridPoint incrementPoint = Board.GetGridIncrementPoint(direction);
            GridPoint endPoint = new GridPoint(startPoint.X + incrementPoint.X * (word.Length - 1),
                startPoint.Y + incrementPoint.Y * (word.Length - 1));
            return new Word(word, new GridPoint(startPoint.X, startPoint.Y), endPoint, direction);
        }
    }
}
