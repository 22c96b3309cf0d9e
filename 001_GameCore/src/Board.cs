using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GameCore.Helpers;
using GameCore.LetterPackGenerators;

namespace GameCore
{
    /// <summary>
    /// The letter grid (x = column, y = row) and the words placed on it. FilledWords keeps the
    /// order words were added or loaded in, because colour slots and saves index into it.
    /// </summary>
    public class Board
    {
        public const char DEFAULT_CHAR_GRID = ' ';

        // Keys written by SaveSettings; they must not clash with the game model's own keys.
        private const string WORDS_KEY = "BoardWords";
        private const string COORDINATES_KEY = "BoardCoordinates";

        private readonly char[,] grid;

        public int Cols { get; private set; }
        public int Rows { get; private set; }
        public List<Word> FilledWords { get; private set; }

        public Board(int cols, int rows)
        {
            Cols = cols;
            Rows = rows;
            grid = new char[cols, rows];
            FilledWords = new List<Word>();
            for (int x = 0; x < Cols; x++)
            {
                for (int y = 0; y < Rows; y++)
                {
                    grid[x, y] = DEFAULT_CHAR_GRID;
                }
            }
        }

        /// <summary>
        /// Off the board the cell reads as empty: the generator's scoring looks one cell past a
        /// word's ends, also at the edges.
        /// </summary>
        public char GetCharAt(int x, int y)
        {
            if (!IsValidPosition(x, y))
            {
                return DEFAULT_CHAR_GRID;
            }
            return grid[x, y];
        }

        public char GetCharAt(GridPoint point)
        {
            return GetCharAt(point.X, point.Y);
        }

        public bool IsValidPosition(int x, int y)
        {
            return x >= 0 && x < Cols && y >= 0 && y < Rows;
        }

        public bool IsValidPosition(GridPoint point)
        {
            return IsValidPosition(point.X, point.Y);
        }

        public int GetEmptySpacesCount()
        {
            int count = 0;
            foreach (char c in grid)
            {
                if (c == DEFAULT_CHAR_GRID)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Writes the word's letters from its start along its direction. The caller has already
        /// checked that it fits.
        /// </summary>
        public void AddWordToBoard(Word word)
        {
            GridPoint incrementPoint = GetGridIncrementPoint(word.Direction);
            for (int i = 0; i < word.WordArray.Length; i++)
            {
                grid[word.StartPoint.X + incrementPoint.X * i, word.StartPoint.Y + incrementPoint.Y * i] = word.WordArray[i];
            }
            FilledWords.Add(word);
        }

        /// <summary>
        /// Puts a random letter into every empty cell, so no cell stays DEFAULT_CHAR_GRID.
        /// </summary>
        public void FillRestBoard()
        {
            for (int x = 0; x < Cols; x++)
            {
                for (int y = 0; y < Rows; y++)
                {
                    if (grid[x, y] == DEFAULT_CHAR_GRID)
                    {
                        grid[x, y] = LetterPackGenerator.GetRandomLetter();
                    }
                }
            }
        }

        public GridPoint GetRandomBoardGridPoint()
        {
            return new GridPoint(RandomHelper.RandomIntNumber(0, Cols), RandomHelper.RandomIntNumber(0, Rows));
        }

        /// <summary>
        /// One step along the direction; "Up" is y - 1.
        /// </summary>
        public static GridPoint GetGridIncrementPoint(GridDirection direction)
        {
            switch (direction)
            {
                case GridDirection.Left:
                    return new GridPoint(-1, 0);
                case GridDirection.Up:
                    return new GridPoint(0, -1);
                case GridDirection.Down:
                    return new GridPoint(0, 1);
                case GridDirection.RightUp:
                    return new GridPoint(1, -1);
                case GridDirection.RightDown:
                    return new GridPoint(1, 1);
                case GridDirection.LeftUp:
                    return new GridPoint(-1, -1);
                case GridDirection.LeftDown:
                    return new GridPoint(-1, 1);
                default:
                    return new GridPoint(1, 0);
            }
        }

        public GridDirection GetDirectionFromCoordinates(GridPoint start, GridPoint end)
        {
            return GetDirectionBetween(start, end);
        }

        /// <summary>
        /// Direction from the signs of the steps between the two points; equal points give Right.
        /// </summary>
        internal static GridDirection GetDirectionBetween(GridPoint start, GridPoint end)
        {
            int dx = Math.Sign(end.X - start.X);
            int dy = Math.Sign(end.Y - start.Y);
            for (int i = 0; i <= (int)GridDirection.LeftDown; i++)
            {
                GridPoint incrementPoint = GetGridIncrementPoint((GridDirection)i);
                if (incrementPoint.X == dx && incrementPoint.Y == dy)
                {
                    return (GridDirection)i;
                }
            }
            return GridDirection.Right;
        }

        /// <summary>
        /// The letters from start to end inclusive when both cells lie on the board in one row,
        /// column or 45° diagonal; otherwise null.
        /// </summary>
        public string GetSelectableWord(GridPoint start, GridPoint end)
        {
            int dx = end.X - start.X;
            int dy = end.Y - start.Y;
            if (!IsValidPosition(start) || !IsValidPosition(end)
                || (dx != 0 && dy != 0 && Math.Abs(dx) != Math.Abs(dy)))
            {
                return null;
            }
            int steps = Math.Max(Math.Abs(dx), Math.Abs(dy));
            StringBuilder word = new StringBuilder();
            for (int i = 0; i <= steps; i++)
            {
                word.Append(grid[start.X + Math.Sign(dx) * i, start.Y + Math.Sign(dy) * i]);
            }
            return word.ToString();
        }

        /// <summary>
        /// Finds a word not yet selected with this text and marks it selected, so a found word
        /// cannot be counted again. Null when there is none.
        /// </summary>
        public Word GetWordFromString(string word)
        {
            Word result = FilledWords.FirstOrDefault(s => !s.IsSelected && string.Equals(s.ToString(), word, StringComparison.Ordinal));
            if (result != null)
            {
                result.IsSelected = true;
            }
            return result;
        }

        public int GetWordIndex(Word word)
        {
            return FilledWords.IndexOf(word);
        }

        public Word GetRandomNonSelectedWord()
        {
            List<Word> nonSelectedWords = FilledWords.Where(s => !s.IsSelected).ToList();
            if (nonSelectedWords.Count == 0)
            {
                return null;
            }
            return nonSelectedWords[RandomHelper.RandomIntNumber(0, nonSelectedWords.Count)];
        }

        /// <summary>
        /// Adds words from "sx_sy;ex_ey;direction;IsSelected;word" entries, in order. Empty
        /// entries (left by a trailing separator) are skipped. The letters come from
        /// LoadCoordinates.
        /// </summary>
        public void LoadWords(string[] words)
        {
            foreach (string entry in words)
            {
                if (string.IsNullOrEmpty(entry))
                {
                    continue;
                }
                string[] parts = entry.Split(';');
                Word word = new Word(parts[4], ParsePoint(parts[0]), ParsePoint(parts[1]), (GridDirection)int.Parse(parts[2]));
                word.IsSelected = bool.Parse(parts[3]);
                FilledWords.Add(word);
            }
        }

        /// <summary>
        /// Sets cells from "x_y_letter" entries; empty entries are skipped.
        /// </summary>
        public void LoadCoordinates(string[] coordinates)
        {
            foreach (string entry in coordinates)
            {
                if (string.IsNullOrEmpty(entry))
                {
                    continue;
                }
                string[] parts = entry.Split('_');
                grid[int.Parse(parts[0]), int.Parse(parts[1])] = parts[2][0];
            }
        }

        /// <summary>
        /// Saves the board as two strings in the LoadWords and LoadCoordinates formats, so the
        /// values stay plain strings through the settings serialisation.
        /// </summary>
        public void SaveSettings(Dictionary<string, object> dict)
        {
            StringBuilder words = new StringBuilder();
            foreach (Word word in FilledWords)
            {
                words.Append(PointToString(word.StartPoint)).Append(';')
                    .Append(PointToString(word.EndPoint)).Append(';')
                    .Append((int)word.Direction).Append(';')
                    .Append(word.IsSelected.ToString()).Append(';')
                    .Append(word.ToString()).Append('-');
            }
            StringBuilder coordinates = new StringBuilder();
            for (int x = 0; x < Cols; x++)
            {
                for (int y = 0; y < Rows; y++)
                {
                    coordinates.Append(x).Append('_').Append(y).Append('_').Append(grid[x, y]).Append(';');
                }
            }
            dict[WORDS_KEY] = words.ToString();
            dict[COORDINATES_KEY] = coordinates.ToString();
        }

        public void LoadSettings(Dictionary<string, object> dict)
        {
            FilledWords.Clear();
            LoadWords(Convert.ToString(dict[WORDS_KEY]).Split('-'));
            LoadCoordinates(Convert.ToString(dict[COORDINATES_KEY]).Split(';'));
        }

        private static GridPoint ParsePoint(string point)
        {
            string[] parts = point.Split('_');
            return new GridPoint(int.Parse(parts[0]), int.Parse(parts[1]));
        }

        private static string PointToString(GridPoint point)
        {
            return point.X + "_" + point.Y;
        }
    }
}
