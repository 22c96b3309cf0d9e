/*
 * Builds a letter grid by placing input words in straight lines in eight directions. GenerateBoard
 * makes six candidate boards. Each starts with one randomly placed long word, then gets shorter
 * words from AddCrossingWordsToBoard and GenerateFitWord. SuggestCoordinates proposes the
 * positions, and the GetScoreFor methods rate them by how many letters they share with words
 * already placed. The candidate with fewer empty cells or more words is kept and completed by
 * FillRestBoard. FillBoardWithTrieWords is a separate pass that scans a board's letters with a
 * trie for input words on any line and adds those passing an end-overlap check against placed
 * words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameCore.BoardGenerators;
using GameCore.Helpers;

namespace GameCore.BoardGenerators
{
    /// <summary>
    /// Overrides BoardGenerator.GenerateBoard. The private members all serve it or
    /// FillBoardWithTrieWords, and the Board passed in carries all placement state between them.
    /// </summary>
    public class PrilarenBoardGenerator : BoardGenerator
    {
        /// <summary>
        /// Used twice: as the cap on passes in AddCrossingWordsToBoard, and as the cap on random
        /// picks per GenerateFitWord call.
        /// </summary>
        private const int MAX_ITERRATION_TRY = 6;
        /// <summary>
        /// Preferred shortest word length; GenerateBoard falls back to the shortest input word when
        /// no input word has exactly this length.
        /// </summary>
        private const int MIN_WORD_LENGTH = 3;
        /// <summary>
        /// Number of complete candidate boards GenerateBoard builds before keeping the best one.
        /// </summary>
        private const int BEST_BOARD_GEN_ATTEMPTS = 6;
        /// <summary>
        /// Number of successful placements after which GenerateFitWord stops, even with picks left.
        /// </summary>
        private const int WHILE_WORD_TO_FIND = 2;
        private const int MIN_CROSS_NUMBER = 0;
        /// <summary>
        /// Caps how many placed words of one length AddCrossingWordsToBoard allows; once five words
        /// of, say, length 4 are on the board, length 4 is skipped.
        /// </summary>
        private const int MAX_WORD_LENGTH_ON_BOARD = 5; //same word length on board

        /// <summary>
        /// Precondition: inputWords must hold a word no longer than the longer side, otherwise
        /// First() throws. Example: with 6 columns, 8 rows and no 8-letter words, maxWordLength
        /// becomes the longest word of length up to 8. Only words of exactly maxWordLength are used
        /// for the first placement.
        /// </summary>
        public override Board GenerateBoard(int colsCount, int rowsCount, int numberOfEmptySpaces,List<string> inputWords)
        {
            Board bestBoard = new Board(colsCount, rowsCount);
            // Aim for a first word as long as the grid has rows; if no word has that length, the
            // longest input word that fits the longer side is used instead.
            int maxWordLength = rowsCount;
            int minWordLength = MIN_WORD_LENGTH;
            // A copy, so the caller's list is never modified; its order is left as given.
            List<string> shuffledInputWords = new List<string>(inputWords);
            if (!shuffledInputWords.Where(s => s.Length == maxWordLength).Any())
            {
                maxWordLength = shuffledInputWords.Where(s => s.Length <= Math.Max(colsCount, rowsCount)).OrderByDescending(s => s.Length).First().Length;

            }
            if (!shuffledInputWords.Where(s => s.Length == minWordLength).Any())
            {
                // Example: with words of lengths 4, 5 and 7 only, minWordLength becomes 4.
                minWordLength = shuffledInputWords.OrderBy(s => s.Length).First().Length;

            }
            for (int i = 0; i < BEST_BOARD_GEN_ATTEMPTS; i++)
            {


                // Each attempt starts from an empty board, so attempts never share letters.
                Board currentBoard = new Board(colsCount, rowsCount);
                Word word = null;
                // Retries until a random start, direction and word of maxWordLength fit the board.
                while (word == null)
                {
                    // The direction index is drawn from 0 up to the number of GridDirection names.
                    // The word list is narrowed to length maxWordLength again on every try.
                    word = GenerateRandomDirectionWord(currentBoard, shuffledInputWords.Where(s => s.Length == maxWordLength).ToList(),
                   currentBoard.GetRandomBoardGridPoint(), (GridDirection)RandomHelper.RandomIntNumber(0, Enum.GetNames(typeof(GridDirection)).Length));
                }
                currentBoard.AddWordToBoard(word);

                // Fresh per attempt, so a word used on one candidate board may be used again on
                // the next.
                List<string> currentWordList = new List<string>();
                AddCrossingWordsToBoard(currentBoard, numberOfEmptySpaces, minWordLength, maxWordLength, shuffledInputWords, currentWordList);
                // Either test alone replaces the best. A board with more words wins even if it
                // leaves more empty cells, and a board with fewer empty cells wins even with fewer
                // words. Equal boards keep the earlier one.
                if (currentBoard.GetEmptySpacesCount() < bestBoard.GetEmptySpacesCount()
                    || currentBoard.FilledWords.Count > bestBoard.FilledWords.Count)
                {
                    bestBoard = currentBoard;
                }
            }
            // Only the winning board is completed, once, after all attempts.
            bestBoard.FillRestBoard();
            return bestBoard;
        }

        /// <summary>
        /// Runs up to MAX_ITERRATION_TRY passes and stops before a pass once the empty-cell count
        /// is below numberOfEmptySpaces; the count is not rechecked inside a pass. Each pass walks
        /// lengths from minLength up to maxLength - 1, so words of maxLength itself are never added
        /// here. Example: minLength 3 and maxLength 6 try lengths 3, 4 and 5, in that order, each
        /// pass. currentWordList is shared across all passes and lengths.
        /// </summary>
        public void AddCrossingWordsToBoard(Board board, int numberOfEmptySpaces, int minLength, int maxLength, List<string> allwords, List<string> currentWordList)
        {
            for (int j = 0; board.GetEmptySpacesCount() >= numberOfEmptySpaces && j < MAX_ITERRATION_TRY; j++)
            {
                for (int i = minLength; i < maxLength; i++)
                {
                    // A length is skipped once MAX_WORD_LENGTH_ON_BOARD placed words have it,
                    // counting every placed word including the first. It is also skipped when no
                    // input word has it, which keeps GenerateFitWord from indexing an empty list.
                    if (board.FilledWords.Count(s => s.WordArray.Length == i) < MAX_WORD_LENGTH_ON_BOARD && allwords.Any(s => s.Length == i))
                    {
                        GenerateFitWord(allwords.Where(s => s.Length == i).ToList(), ref currentWordList, board);
                    }
                }
            }
        }

        /// <summary>
        /// Finds, for every cell and every direction up to LeftDown (all eight, as LeftDown is the
        /// last enum value), the longest run starting there that spells an input word. It keeps
        /// runs of three or more cells and adds them longest first. A run is dropped if its text
        /// equals the ToString of a word already on the board, or if AnyBoardWordsContainsWord
        /// flags its ends. FilledWords grows as runs are added, so later runs are also checked
        /// against runs added earlier in this pass.
        /// </summary>
        public void FillBoardWithTrieWords(Trie trie, Board board, List<string> inputWords)
        {
            List<List<GridPoint>> tempList = new List<List<GridPoint>>();
            List<GridPoint[]> startEndTempList = new List<GridPoint[]>();

            for (int i = 0; i < board.Rows; i++)
            {
                for (int j = 0; j < board.Cols; j++)
                {
                    List<GridPoint> result1 = new List<GridPoint>();
                    // The seed list holds only the start cell; GridPoint takes the column first,
                    // then the row.
                    result1.Add(new GridPoint(j, i));
                    for (int k = 0; k <= (int)GridDirection.LeftDown; k++)
                    {
                        List<GridPoint> result2 = new List<GridPoint>();
                        GetTrieWordCoordinate(board, trie, result1, inputWords, Board.GetGridIncrementPoint((GridDirection)k), ref result2);
                        // result2 stays empty when nothing matches; the bound keeps only words of
                        // three or more letters.
                        if (result2.Count > 2)
                        {
                            tempList.Add(result2);
                        }
                    }
                }
            }
            // Longest first, so in the overlap check a long run is added before shorter runs that
            // touch its ends.
            tempList = tempList.OrderByDescending(s => s.Count).ToList();
            foreach (var row in tempList)
            {
                startEndTempList.Add(new GridPoint[2] { row.First(), row.Last() });
            }
            List<GridPoint[]> shuffledStartEndTempList = new List<GridPoint[]>();
            foreach (GridPoint[] arr in startEndTempList)
            {
                // The text is read back from the board between the two ends. This duplicate-text
                // check runs once here, before any run is added.
                string word = board.GetSelectableWord(arr[0], arr[1]);
                if (!board.FilledWords.Any(s => s.ToString().Equals(word)))
                {
                    shuffledStartEndTempList.Add(arr);
                }
            }
            foreach (var wordPoints in shuffledStartEndTempList)
            {
                // The direction is recovered from the two ends, and its step is what
                // AnyBoardWordsContainsWord uses to look at the neighbours of each end.
                GridPoint incPoint = Board.GetGridIncrementPoint(board.GetDirectionFromCoordinates(wordPoints[0], wordPoints[1]));
                if (!AnyBoardWordsContainsWord(wordPoints[0], wordPoints[1], incPoint, board.FilledWords))
                {
                    board.AddWordToBoard(CreateWord(board.GetSelectableWord(wordPoints[0], wordPoints[1]), wordPoints[0],
                        board.GetDirectionFromCoordinates(wordPoints[0], wordPoints[1])));
                }
            }
        }

        /// <summary>
        /// For each existing word, builds its cells plus one extra cell before its start and one
        /// after its end. It returns true if the candidate's start, or its end, lies in that span
        /// together with the cell one step before or after it along incPoint. Only the candidate's
        /// two ends are tested. Example: a word running Right over (2,1), (3,1), (4,1) and ending
        /// at (4,1) gives the span (1,1) to (5,1). A candidate starting at (5,1) with a Right step
        /// is rejected, since (4,1), one step back, is in the span.
        /// </summary>
        private bool AnyBoardWordsContainsWord(GridPoint start, GridPoint end, GridPoint incPoint, List<Word> boardWords)
        {
            for (int i = 0; i < boardWords.Count; i++)
            {
                Word word = boardWords[i];
                List<GridPoint> points = new List<GridPoint>();
                GridPoint wordIncPoint = Board.GetGridIncrementPoint(word.Direction);
                // The cell just before the word's start, along the word's own direction.
                points.Add(word.StartPoint - wordIncPoint);
                for (int j = 0; j < word.WordArray.Length; j++)
                {
                    points.Add(word.StartPoint + (new GridPoint(wordIncPoint.X * j, wordIncPoint.Y * j)));
                }
                // The cell just past EndPoint, along the word's direction.
                points.Add(word.EndPoint+wordIncPoint);
                if (points.Any(s => s == start))
                {
                    if (points.Any(s => s == start + incPoint))
                    {
                        return true;
                    }
                }
                if (points.Any(s => s == start))
                {
                    if (points.Any(s => s == start - incPoint))
                    {
                        return true;
                    }
                }
                if (points.Any(s => s == end))
                {
                    if (points.Any(s => s == end + incPoint))
                    {
                        return true;
                    }
                }
                if (points.Any(s => s == end))
                {
                    if (points.Any(s => s == end - incPoint))
                    {
                        return true;
                    }
                }

            }
            return false;
        }


        /// <summary>
        /// Grows a straight run from letters one cell at a time along incrementPoint, recursing
        /// while the trie gives the extended prefix a non-negative GetHeight. At every length the
        /// run is tested against inputWords, and result is replaced only by a strictly longer
        /// match. So result ends holding the longest match that starts at the first cell. Example:
        /// if both 'car' and 'cart' are input words and the trie lets the run reach four cells,
        /// result ends with the four cells of 'cart'.
        /// </summary>
        private void GetTrieWordCoordinate(Board board, Trie trie, List<GridPoint> letters, List<string> inputWords, GridPoint incrementPoint, ref List<GridPoint> result)
        {
            string word = "";
            foreach (var letter in letters)
            {
                word += board.GetCharAt(letter);
            }
            // The run is lowercased before the lookup, so only lowercase entries in inputWords can
            // match.
            word = word.ToLowerInvariant();
            if (inputWords.Contains(word) && word.Length > result.Count)
            {
                // Copied, so result does not share the list this call received.
                result = new List<GridPoint>(letters);
            }
            // A straight run can be no longer than the longer side of the board.
            if (letters.Count >= (board.Cols > board.Rows ? board.Cols : board.Rows))
            {
                return;
            }
            GridPoint lastPoint = letters[letters.Count - 1];

            int y = lastPoint.Y + incrementPoint.Y;
            int x = lastPoint.X + incrementPoint.X;
            // Stops at the board edge; the run built so far has already been tested above.
            if (y < 0 || y >= board.Rows || x < 0 || x >= board.Cols)
            {
                return;
            }
            char c = board.GetCharAt(x, y);
            // GetHeight on the extended prefix decides whether to go on; a negative height ends
            // this branch.
            int height = trie.GetHeight(word + c.ToString());
            if (height >= 0 && height + word.Length > letters.Count - 1)
            {
                // Each level extends its own copy, leaving the caller's letters unchanged.
                List<GridPoint> letterListCopy = new List<GridPoint>(letters);
                letterListCopy.Add(new GridPoint(x, y));
                GetTrieWordCoordinate(board, trie, letterListCopy, inputWords, incrementPoint, ref result);
            }
        }
        /// <summary>
        /// Makes at most MAX_ITERRATION_TRY random picks from inputWords and stops early once
        /// WHILE_WORD_TO_FIND words are placed. A pick already in currentWordList, or one
        /// GetBestFitWord cannot place, still uses up an attempt. Example: two placements can take
        /// anywhere from 2 to 6 picks, or fewer than two words may end up placed. inputWords must
        /// be non-empty.
        /// </summary>
        private void GenerateFitWord(List<string> inputWords, ref List<string> currentWordList, Board board)
        {
            int j = 0;
            for (int i = 0; (i < WHILE_WORD_TO_FIND && j < MAX_ITERRATION_TRY); j++)
            {
                string word = inputWords[RandomHelper.RandomIntNumber(0, inputWords.Count)];
                if (!currentWordList.Contains(word))
                {
                    Word sWord = GetBestFitWord(board, word);
                    if (sWord != null)
                    {
                        board.AddWordToBoard(sWord);
                        currentWordList.Add(word);
                        i++;
                    }
                }
            }
        }
        /// <summary>
        /// Picks one random word and walks from startPoint along direction. Every cell must be on
        /// the board and either empty or already hold the same letter; otherwise null is returned,
        /// and GenerateBoard retries with a new start, direction and word.
        /// </summary>
        private Word GenerateRandomDirectionWord(Board board, List<string> inputWords, GridPoint startPoint, GridDirection direction)
        {
            int x = startPoint.X;
            int y = startPoint.Y;
            GridPoint incrementPoint = Board.GetGridIncrementPoint(direction);
            string word = inputWords[RandomHelper.RandomIntNumber(0, inputWords.Count)];
            for (int i = 0; i < word.Length; i++)
            {
                if (board.IsValidPosition(x, y) )
                {
                    // An empty cell or the same letter fits; any other letter rejects this start
                    // and direction.
                    if (board.GetCharAt(x, y)== Board.DEFAULT_CHAR_GRID ||
                        board.GetCharAt(x,y)==word[i])
                    {
                        x += incrementPoint.X;
                        y += incrementPoint.Y;
                    }
                    else
                    {
                        return null;
                    }

                }
                else
                {
                    return null;
                }
            }


            return CreateWord(word, startPoint, direction);
        }
        /// <summary>
        /// Return the best fit word avaiable on board
        /// </summary>
        /// <param name="board"></param>
        /// <param name="wrd"></param>
        /// <returns>null - if no fit</returns>
        private Word GetBestFitWord(Board board, string wrd)
        {
            // maxScore starts at 0 and scores are never negative, so a word is built only when
            // some candidate scored above 0.
            int maxScore = 0;
            int maxScoreIndex = 0;
            Word bestWord = null;
            List<GridPoint> coordinates = SuggestCoordinates(board, wrd);
            if (coordinates.Count > 0)
            {
                // Shuffled so ties are settled at random: with >=, the last of the tied candidates
                // in shuffled order is kept.
                Shuffle(ref coordinates);
                for (int i = 0; i < coordinates.Count; i++)
                {
                    GridPoint point = coordinates[i];
                    int score = 0;
                    if (point.Direction == GridDirection.Right)
                    {
                        score = GetScoreForRight(board, point, wrd);
                    }
                    if (point.Direction == GridDirection.Left)
                    {
                        score = GetScoreForLeft(board, point, wrd);
                    }
                    if (point.Direction == GridDirection.Down)
                    {
                        score = GetScoreForDown(board, point, wrd);
                    }
                    if (point.Direction == GridDirection.Up)
                    {
                        score = GetScoreForUp(board, point, wrd);
                    }
                    if (point.Direction == GridDirection.RightDown)
                    {
                        score = GetScoreForRightDown(board, point, wrd);
                    }
                    if (point.Direction == GridDirection.RightUp)
                    {
                        score = GetScoreForRightUp(board, point, wrd);
                    }
                    if (point.Direction == GridDirection.LeftUp)
                    {
                        score = GetScoreForLeftUp(board, point, wrd);
                    }
                    if (point.Direction == GridDirection.LeftDown)
                    {
                        score = GetScoreForLeftDown(board, point, wrd);
                    }
                    point.Score =  score;
                    if (score >= maxScore)
                    {
                        maxScore = score;
                        maxScoreIndex = i;
                    }
                }
            }

            // A valid placement with no shared letters scores 1, so words are placed even without
            // crossing, and each shared letter adds 1. Example: a candidate sharing two letters
            // scores 3 and beats any free placement.
            if (maxScore > 0)
            {
                bestWord = CreateWord(wrd, coordinates[maxScoreIndex], coordinates[maxScoreIndex].Direction);
                // CrossScore records the winning score, which is one more than the number of
                // shared letters.
                bestWord.CrossScore = maxScore;

            }

            return bestWord;

        }
        /// <summary>
        /// For each letter index i and each cell that holds word[i] or is empty, computes the start
        /// that would put letter i on that cell, in each of eight directions. A start is kept only
        /// if the whole word then lies inside the board. The same start and direction can be added
        /// many times, once for each letter and cell pair that leads to it. Example: for 'cat', i =
        /// 1 on cell (2,0) of a 5x5 board gives a Right start (1,0) ending at (3,0), but no Down
        /// start, since that would begin at row -1.
        /// </summary>
        private List<GridPoint> SuggestCoordinates(Board board, string word)
        {
            List<GridPoint> list = new List<GridPoint>();
            for (int i = 0; i < word.Length; i++)
            {
                for (int j = 0; j < board.Rows; j++)
                {
                    for (int k = 0; k < board.Cols; k++)
                    {
                        char c = word[i];
                        if (board.GetCharAt(k, j) == c || CheckIsCellClear(board, k, j))
                        {
                            //right
                            if (k - i + 1 > 0 && k - i + word.Length - 1 < board.Cols)
                            {
                                list.Add(new GridPoint(k - i, j) { Direction = GridDirection.Right });
                            }
                            //left
                            if (k + i < board.Cols && k + i - word.Length + 1 >= 0)
                            {
                                list.Add(new GridPoint(k + i, j) { Direction = GridDirection.Left });
                            }
                            //down
                            if (j - i + 1 > 0 && j - i + word.Length - 1 < board.Rows)
                            {
                                list.Add(new GridPoint(k, j - i) { Direction = GridDirection.Down });
                            }
                            //up
                            if (j + i < board.Rows && j + i - word.Length + 1 >= 0)
                            {
                                list.Add(new GridPoint(k, j + i) { Direction = GridDirection.Up });
                            }
                            //right down
                            if (k - i + 1 > 0 && k - i + word.Length - 1 < board.Cols && j - i + 1 > 0 && j - i + word.Length - 1 < board.Rows)
                            {
                                list.Add(new GridPoint(k - i, j - i) { Direction = GridDirection.RightDown });
                            }
                            //left down
                            if (k + i < board.Cols && k + i - word.Length + 1 >= 0 && j - i + 1 > 0 && j - i + word.Length - 1 < board.Rows)
                            {
                                list.Add(new GridPoint(k + i, j - i) { Direction = GridDirection.LeftDown });
                            }
                            //right up
                            if (k - i + 1 > 0 && k - i + word.Length - 1 < board.Cols && j + i < board.Rows && j + i - word.Length + 1 >= 0)
                            {
                                list.Add(new GridPoint(k - i, j + i) { Direction = GridDirection.RightUp });
                            }
                            //left up
                            if (k + i < board.Cols && k + i - word.Length + 1 >= 0 && j + i < board.Rows && j + i - word.Length + 1 >= 0)
                            {
                                list.Add(new GridPoint(k + i, j + i) { Direction = GridDirection.LeftUp });
                            }
                        }
                    }
                }

            }

            return list;

        }

        private bool CheckIsCellClear(Board board, int x, int y)
        {
            return board.GetCharAt(x, y) == Board.DEFAULT_CHAR_GRID;
        }
        /// <summary>
        /// Returns 0 to reject a placement, otherwise 1 plus one for each cell already holding the
        /// same letter. It rejects when the cell before the start or after the last letter, where
        /// its guard lets it look, is not empty, or when any word cell holds a different letter.
        /// Only the upper column edge is checked here; the lower bound comes from
        /// SuggestCoordinates. Example: on 5 columns, 'cat' at (1,0) with 'a' at (2,0) and (0,0),
        /// (4,0) empty scores 2.
        /// </summary>
        private int GetScoreForRight(Board board, GridPoint point, string word)
        {
            int x = point.X;
            int y = point.Y;
            int cNumber = 1;
          
            for (int i = 0; i < word.Length; i++)
            {
                x = point.X + i;
                if (i == 0 && x > 0)
                {
                    if (CheckIsCellClear(board, x - 1, y))
                    {
                    }
                    else
                    {
                        cNumber = 0;
                        break;
                    }
                }
                else if (i == word.Length - 1 && x < board.Cols - 1)
                {
                    if (!CheckIsCellClear(board, x + 1, y))
                    {
                        cNumber = 0;
                        break;
                    }
                }
                if (x < board.Cols)
                {
                    if (board.GetCharAt(x, y) == word[i])
                    {

                        cNumber++;

                    }
                    else
                    {

                        if (!CheckIsCellClear(board, x, y))
                        {
                            cNumber = 0;
                            break;
                        }
                    }
                }

            }

            return cNumber;

        }
        /// <summary>
        /// Same scheme as GetScoreForRight, down a column: the end checks look above the start and
        /// below the last letter.
        /// </summary>
        private int GetScoreForDown(Board board, GridPoint point, string word)
        {
            int x = point.X;
            int y = point.Y;
            int cNumber = 1;
            
            for (int i = 0; i < word.Length; i++)
            {
                y = point.Y + i;
                if (i == 0 && y > 0)
                {
                    if (CheckIsCellClear(board, x, y - 1))
                    {
                    }
                    else
                    {
                        cNumber = 0;
                        break;
                    }
                }
                else if (i == word.Length - 1 && y < board.Rows - 1)
                {
                    if (!CheckIsCellClear(board, x, y + 1))
                    {
                        cNumber = 0;
                        break;
                    }
                }
                if (y < board.Rows)
                {
                    if (board.GetCharAt(x, y) == word[i])
                    {
                        cNumber++;

                    }
                    else
                    {

                        if (!CheckIsCellClear(board, x, y))
                        {
                            cNumber = 0;
                            break;
                        }
                    }
                }

            }

            return cNumber;

        }
        /// <summary>
        /// Same scheme run leftwards: x falls by one per letter. The end checks look right of the
        /// start and left of the last letter, each behind the guard on its branch.
        /// </summary>
        private int GetScoreForLeft(Board board, GridPoint point, string word)
        {
            int x = point.X;
            int y = point.Y;
            int cNumber = 1;
    
            for (int i = 0; i < word.Length; i++)
            {
                x = point.X - i;
                if (i == 0 && x > 0)
                {
                    if (CheckIsCellClear(board, x + 1, y))
                    {
                    }
                    else
                    {
                        cNumber = 0;
                        break;
                    }
                }
                else if (i == word.Length - 1 && x < board.Cols - 1)
                {
                    if (!CheckIsCellClear(board, x - 1, y))
                    {
                        cNumber = 0;
                        break;
                    }
                }
                if (x < board.Cols)
                {
                    if (board.GetCharAt(x, y) == word[i])
                    {
                        cNumber++;

                    }
                    else
                    {

                        if (!CheckIsCellClear(board, x, y))
                        {
                            cNumber = 0;
                            break;
                        }
                    }
                }

            }

            return cNumber;
        }

        /// <summary>
        /// Same scheme run upwards: y falls by one per letter. The end checks look below the start
        /// and above the last letter.
        /// </summary>
        private int GetScoreForUp(Board board, GridPoint point, string word)
        {
            int x = point.X;
            int y = point.Y;
            int cNumber = 1;
       
            for (int i = 0; i < word.Length; i++)
            {
                y = point.Y - i;
                if (i == 0 && y > 0)
                {
                    if (CheckIsCellClear(board, x, y + 1))
                    {
                    }
                    else
                    {
                        cNumber = 0;
                        break;
                    }
                }
                else if (i == word.Length - 1 && y < board.Rows - 1)
                {
                    if (!CheckIsCellClear(board, x, y - 1))
                    {
                        cNumber = 0;
                        break;
                    }
                }
                if (y < board.Rows)
                {
                    if (board.GetCharAt(x, y) == word[i])
                    {
                        cNumber++;

                    }
                    else
                    {

                        if (!CheckIsCellClear(board, x, y))
                        {
                            cNumber = 0;
                            break;
                        }
                    }
                }

            }

            return cNumber;

        }

        /// <summary>
        /// Diagonal version with both coordinates rising. The end checks look at (x-1, y-1) before
        /// the start and (x+1, y+1) after the last letter, and each guard tests both coordinates.
        /// </summary>
        private int GetScoreForRightDown(Board board, GridPoint point, string word)
        {
            int x = point.X;
            int y = point.Y;
            int cNumber = 1;

            for (int i = 0; i < word.Length; i++)
            {
                x = point.X + i;
                y = point.Y + i;
                if (i == 0 && y > 0 && x > 0)
                {
                    if (CheckIsCellClear(board, x - 1, y - 1))
                    {
                    }
                    else
                    {
                        cNumber = 0;
                        break;
                    }
                }
                else if (i == word.Length - 1 && y < board.Rows - 1 && x < board.Cols - 1)
                {
                    if (!CheckIsCellClear(board, x + 1, y + 1))
                    {
                        cNumber = 0;
                        break;
                    }
                }
                if (y < board.Rows && x < board.Cols)
                {
                    if (board.GetCharAt(x, y) == word[i])
                    {
                        cNumber++;

                    }
                    else
                    {

                        if (!CheckIsCellClear(board, x, y))
                        {
                            cNumber = 0;
                            break;
                        }
                    }
                }

            }

            return cNumber;

        }
        /// <summary>
        /// x rises and y falls. The end checks look at (x-1, y+1) before the start and (x+1, y-1)
        /// after the last letter.
        /// </summary>
        private int GetScoreForRightUp(Board board, GridPoint point, string word)
        {
            int x = point.X;
            int y = point.Y;
            int cNumber = 1;
          
            for (int i = 0; i < word.Length; i++)
            {
                x = point.X + i;
                y = point.Y - i;
                if (i == 0 && y > 0 && x > 0)
                {
                    if (CheckIsCellClear(board, x - 1, y + 1))
                    {
                    }
                    else
                    {
                        cNumber = 0;
                        break;
                    }
                }
                else if (i == word.Length - 1 && y < board.Rows - 1 && x < board.Cols - 1)
                {
                    if (!CheckIsCellClear(board, x + 1, y - 1))
                    {
                        cNumber = 0;
                        break;
                    }
                }
                if (y < board.Rows && x < board.Cols)
                {
                    if (board.GetCharAt(x, y) == word[i])
                    {
                        cNumber++;

                    }
                    else
                    {

                        if (!CheckIsCellClear(board, x, y))
                        {
                            cNumber = 0;
                            break;
                        }
                    }
                }

            }

            return cNumber;

        }

        /// <summary>
        /// x falls and y rises. The end checks look at (x+1, y-1) before the start and (x-1, y+1)
        /// after the last letter.
        /// </summary>
        private int GetScoreForLeftDown(Board board, GridPoint point, string word)
        {
            int x = point.X;
            int y = point.Y;
            int cNumber = 1;
          
            for (int i = 0; i < word.Length; i++)
            {
                x = point.X - i;
                y = point.Y + i;
                if (i == 0 && y > 0 && x> 0)
                {
                    if (CheckIsCellClear(board, x+1, y - 1))
                    {
                    }
                    else
                    {
                        cNumber = 0;
                        break;
                    }
                }
                else if (i == word.Length - 1 && y < board.Rows - 1 && x < board.Cols-1)
                {
                    if (!CheckIsCellClear(board, x-1, y + 1))
                    {
                        cNumber = 0;
                        break;
                    }
                }
                if (y < board.Rows && x<board.Cols)
                {
                    if (board.GetCharAt(x, y) == word[i])
                    {
                        cNumber++;

                    }
                    else
                    {

                        if (!CheckIsCellClear(board, x, y))
                        {
                            cNumber = 0;
                            break;
                        }
                    }
                }

            }

            return cNumber;

        }
        /// <summary>
        /// Both coordinates fall. The end checks look at (x+1, y+1) before the start and (x-1, y-1)
        /// after the last letter.
        /// </summary>
        private int GetScoreForLeftUp(Board board, GridPoint point, string word)
        {
            int x = point.X;
            int y = point.Y;
            int cNumber = 1;
            for (int i = 0; i < word.Length; i++)
            {
                x = point.X - i;
                y = point.Y - i;
                if (i == 0 && y > 0 && x > 0)
                {
                    if (CheckIsCellClear(board, x + 1, y + 1))
                    {
                    }
                    else
                    {
                        cNumber = 0;
                        break;
                    }
                }
                else if (i == word.Length - 1 && y < board.Rows - 1 && x < board.Cols - 1)
                {
                    if (!CheckIsCellClear(board, x - 1, y - 1))
                    {
                        cNumber = 0;
                        break;
                    }
                }
                if (y < board.Rows && x < board.Cols)
                {
                    if (board.GetCharAt(x, y) == word[i])
                    {
                        cNumber++;

                    }
                    else
                    {

                        if (!CheckIsCellClear(board, x, y))
                        {
                            cNumber = 0;
                            break;
                        }
                    }
                }

            }

            return cNumber;
        }
        /// <summary>
        /// Standard in-place Fisher–Yates shuffle: walking n down from the end, each slot swaps
        /// with a random index from 0 to n. Lists of zero or one point are left unchanged.
        /// </summary>
        public static void Shuffle(ref List<GridPoint> list)
        {
            int n = list.Count;

            while (n > 1)
            {
                n--;
                int k = RandomHelper.RandomSeed.Next(n + 1);
                GridPoint value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }
    }
}
