/*
 * Checks the board generator and board persistence on word lists made from a fixed seed. Generated
 * boards must have a full a-z grid, words that read back along their own direction and no repeated
 * words. Repeated generation looks for a crossing word running up into row 0, and a task with a
 * time limit shows generation ends when a length is missing and a word cannot fit. A save passed
 * through JSON and loaded into a new board must save back to the same values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using GameCore;
using GameCore.BoardGenerators;

namespace WordSearch.Tests.GameCoreTests
{
    public class BoardTests
    {
        // 30 made-up words of each length 3..12, the same on every run.
        private static List<string> MakeWords(int maxLength)
        {
            // Seed 7 fixes the word list; the generator's own choices still vary between runs.
            Random random = new Random(7);
            List<string> words = new List<string>();
            for (int length = 3; length <= maxLength; length++)
            {
                for (int i = 0; i < 30; i++)
                {
                    words.Add(new string(Enumerable.Range(0, length).Select(_ => (char)('a' + random.Next(26))).ToArray()));
                }
            }
            return words;
        }

        [Fact]
        public void GeneratedBoardIsFullAndEveryWordReadsAlongItsDirection()
        {
            List<string> words = MakeWords(12);
            Board board = new PrilarenBoardGenerator().GenerateBoard(15, 12, 15, words);

            for (int x = 0; x < 15; x++)
            {
                for (int y = 0; y < 12; y++)
                {
                    Assert.InRange(board.GetCharAt(x, y), 'a', 'z');
                }
            }
            Assert.True(board.FilledWords.Count > 10);
            foreach (Word word in board.FilledWords)
            {
                Assert.Contains(word.ToString(), words);
                // Reading from the start point to the end point must give the word back, and the
                // direction those points imply must be the one the word recorded.
                Assert.Equal(word.ToString(), board.GetSelectableWord(word.StartPoint, word.EndPoint));
                Assert.Equal(word.Direction, board.GetDirectionFromCoordinates(word.StartPoint, word.EndPoint));
            }
            // Equal counts mean no word text is placed twice.
            Assert.Equal(board.FilledWords.Count, board.FilledWords.Select(s => s.ToString()).Distinct().Count());
        }

        // The first word is placed by random pick; crossing words come from the candidate
        // starts, which must also allow an upward word to end in row 0.
        [Fact]
        public void CrossingWordsCanRunUpToTheTopRow()
        {
            List<string> words = MakeWords(4);
            bool found = false;
            // Placement is random, so up to 40 boards are tried until one has such a word.
            for (int i = 0; i < 40 && !found; i++)
            {
                Board board = new PrilarenBoardGenerator().GenerateBoard(6, 4, 0, words);
                // Skip(1) leaves out the first word; a Y step of -1 is upward, ending in row 0.
                found = board.FilledWords.Skip(1).Any(s => Board.GetGridIncrementPoint(s.Direction).Y == -1 && s.EndPoint.Y == 0);
            }
            Assert.True(found);
        }

        // No word of the row count, a word longer than both sides and no word of length 4.
        [Fact]
        public void BoardIsGeneratedWhenALengthIsMissingAndTheLongestWordCannotFit()
        {
            List<string> words = MakeWords(5).Where(s => s.Length != 4).Append("abcdefghi").ToList();
            // The 10-second wait turns endless generation into a failure; the 9-letter word is
            // longer than both the 6 and 4 sides.
            Task<Board> generation = Task.Run(() => new PrilarenBoardGenerator().GenerateBoard(6, 4, 0, words));
            Assert.True(generation.Wait(10000));
            Assert.DoesNotContain(generation.Result.FilledWords, s => s.ToString() == "abcdefghi");
        }

        [Fact]
        public void SavedBoardRestoresLettersWordsAndFoundStateAfterJson()
        {
            Board board = new PrilarenBoardGenerator().GenerateBoard(15, 12, 15, MakeWords(12));
            Word found = board.GetWordFromString(board.FilledWords[1].ToString());
            Dictionary<string, object> saved = new Dictionary<string, object>();
            board.SaveSettings(saved);

            // System.Text.Json turns each object value into a JsonElement, so LoadSettings is fed
            // the deserialized forms rather than the originals.
            Dictionary<string, object> restoredValues = JsonSerializer.Deserialize<Dictionary<string, object>>(JsonSerializer.Serialize(saved));
            Board restored = new Board(15, 12);
            restored.LoadSettings(restoredValues);

            Dictionary<string, object> savedAgain = new Dictionary<string, object>();
            restored.SaveSettings(savedAgain);
            // Saving the restored board again must give the same entries as the first save.
            Assert.Equal(saved, savedAgain);
            // The word looked up before saving gives null on the restored board too.
            Assert.Null(restored.GetWordFromString(found.ToString()));
        }
    }
}
