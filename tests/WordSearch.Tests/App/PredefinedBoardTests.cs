using System.Collections.Generic;
using System.Linq;
using GameCore;
using WordSearch.GameModel;

namespace WordSearch.Tests.App
{
    public class PredefinedBoardTests
    {
        // As GameModelUI does on a drag: the letters from start to end name a word, otherwise
        // the reversed run does.
        private static Word Select(Board board, GridPoint start, GridPoint end)
        {
            string text = board.GetSelectableWord(start, end);
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            Word word = board.GetWordFromString(text);
            if (word == null)
            {
                word = board.GetWordFromString(board.GetSelectableWord(end, start));
            }
            return word;
        }

        [Fact]
        public void EveryStarterWordIsFoundOnceByDraggingEitherWay()
        {
            HashSet<GridDirection> dragDirections = new HashSet<GridDirection>();
            for (int i = 0; i < PredefineGameBoards.WORDS.Count; i++)
            {
                foreach (bool backwards in new[] { false, true })
                {
                    Board board = new Board(15, 12);
                    board.LoadWords(PredefineGameBoards.WORDS[i].Split('-'));
                    board.LoadCoordinates(PredefineGameBoards.COORDINATES[i].Split(';'));
                    Assert.True(board.FilledWords.Count > 20);
                    Assert.Null(Select(board, new GridPoint(0, 0), new GridPoint(1, 2)));

                    foreach (Word word in board.FilledWords.ToList())
                    {
                        GridPoint from = backwards ? word.EndPoint : word.StartPoint;
                        GridPoint to = backwards ? word.StartPoint : word.EndPoint;
                        dragDirections.Add(board.GetDirectionFromCoordinates(from, to));
                        Assert.Same(word, Select(board, from, to));
                        Assert.Null(Select(board, from, to));
                    }
                }
            }
            Assert.Equal(8, dragDirections.Count);
        }
    }
}
