/*
 * Holds the state of one word-search game: the 15×12 board, the ordered word list, the hidden
 * bonus word, found counters, the play timer and the pause and over flags. StartGeneratingNewGame
 * builds the Board on a background task and moves boardGenerationState from Generating to
 * WaitingToFinish. FinishGeneratingNewGame then orders the words, picks the hidden word and resets
 * the counters. Update advances Time while not paused, and CheckGameWon decides the win ignoring
 * the hidden word. SaveSettings and LoadSettings round-trip the game through a dictionary shared
 * with Board.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Draronor;
using WordSearch.Helpers;
using GameCore;
using GameCore.BoardGenerators;
using GameCore.Helpers;

namespace WordSearch.GameModel
{
    public class GameModel : JalviNoComponent, IAppSettings
    {
        #region BoardsPresets
        /// <summary>
        /// Used for generated, predefined and restored boards alike; the predefined coordinate
        /// strings run 0–14 in the first index and 0–11 in the second, matching these sizes.
        /// </summary>
        private const int BOARD_COLS = 15;
        private const int BOARD_ROWS = 12;
        #endregion

        public static Random Rand = new DraronorRandom();
        /// <summary>
        /// Inclusive bounds for the hidden word, so the board must hold at least one word of 7 to
        /// 11 letters, or the candidate array indexed in FinishGeneratingNewGame is empty.
        /// </summary>
        public readonly int MIN_HIDDEN_WORD_LENGTH = 7;
        public readonly int MAX_HIDDEN_WORD_LENGTH = 11;

        public bool GameOver;
        public bool GameInProgress;
        public bool GamePaused;
        /// <summary>
        /// Saved as rounded whole seconds, so the fraction is lost on restore: 83.7 s is saved and
        /// reloaded as 84 s.
        /// </summary>
        public TimeSpan Time = TimeSpan.Zero;
        public bool DailyPuzzle = false;
        internal List<string> AllWords;
        internal List<string> DailyWords = null;
        internal Word HiddenWord;
        internal bool HiddenWordFound;
        internal List<Word> OrderedWord;
        /// <summary>
        /// Returns one reused list, cleared and refilled on each read, so a result kept by a caller
        /// changes on the next read. It keeps OrderedWord order, drops selected words and the
        /// hidden word, and is empty while OrderedWord is null.
        /// </summary>
        internal List<Word> NonSelectedOrderedWord
        {
            get
            {
                nonSelectedOrderedWord.Clear();
                if (OrderedWord != null)
                {
                    for (int i = 0; i < OrderedWord.Count; i++)
                    {
                        if (!OrderedWord[i].IsSelected && OrderedWord[i] != HiddenWord)
                        {
                            nonSelectedOrderedWord.Add(OrderedWord[i]);
                        }
                    }
                }

                return nonSelectedOrderedWord;
            }
        }

        public bool GameWon;
        public int WordFound;
        /// <summary>
        /// Set to FilledWords.Count - 1, so the hidden word is excluded from the target.
        /// </summary>
        public int WordToFound;
        public Board Board;
        public bool DidAdStarBoostTombstoned = false;

        private List<Word> nonSelectedOrderedWord = new List<Word>();

        /// <summary>
        /// Volatile because the generation task writes it on a worker thread while other code reads
        /// it to learn when Board is ready.
        /// </summary>
        internal volatile AysncBoardGenerationState boardGenerationState;

        public GameModel(JalviNo game)
            : base(game)
        {
        }

        /// <summary>
        /// Returns at once; Board is only meaningful after the state reaches WaitingToFinish.
        /// </summary>
        protected void StartGeneratingNewGame(BoardGenerator boardGenerator)
        {
            boardGenerationState = AysncBoardGenerationState.Generating;
            new Task(() =>
            {
                // Daily words are reloaded on every start, since the puzzle index can change,
                // while the general list is loaded once and cached in AllWords.
                if (AppSettingsManager.AppSettings.PlayingDailyPuzzle)
                {
                    DailyWords = new MonoGameFileLoader().LoadFileLines("Content/dailypuzzle/" + LevelManager.DAILY_PUZZLE_WORDS_FILES[AppSettingsManager.AppSettings.DailyPuzzleIndex]);
                }
                else if (AllWords == null)
                {
                    AllWords = new MonoGameFileLoader().LoadFileLines("Content/words.txt");
                }

                DailyPuzzle = false;

                // Only the first non-daily game uses a predefined board; clearing the flag here
                // makes later games generate normally.
                if(AppSettingsManager.AppSettings.IsFirstGameRun && !AppSettingsManager.AppSettings.PlayingDailyPuzzle)
                {
                    AppSettingsManager.AppSettings.IsFirstGameRun = false;
                    Board = new Board(BOARD_COLS, BOARD_ROWS);
                    int i = RandomHelper.RandomIntNumber(0, PredefineGameBoards.WORDS.Count);
                    Board.LoadWords(PredefineGameBoards.WORDS[i].Split('-'));
                    Board.LoadCoordinates(PredefineGameBoards.COORDINATES[i].Split(';'));
                } else if (AppSettingsManager.AppSettings.PlayingDailyPuzzle)
                {
                    Board = boardGenerator.GenerateBoard(BOARD_COLS, BOARD_ROWS, BOARD_COLS, DailyWords);
                    DailyPuzzle = true;
                } 
                else
                {
                    Board = boardGenerator.GenerateBoard(BOARD_COLS, BOARD_ROWS, BOARD_COLS, AllWords);
                    DailyPuzzle = false;
                }

                // FinishGeneratingNewGame reads Board, so it must run only after this state is
                // set.
                boardGenerationState = AysncBoardGenerationState.WaitingToFinish;
            }).Start();
        }

        public void FinishGeneratingNewGame()
        {
            // Only the third assignment decides OrderedWord, because each one sorts FilledWords
            // and not the previous result. Words go widest first by pixel width in that font,
            // floored to an int; the LINQ sort is stable, so words of equal whole width keep
            // FilledWords order.
            OrderedWord = Board.FilledWords.OrderBy(s => s.ToString()).ToList();
            OrderedWord = Board.FilledWords.OrderByDescending(s => s.WordArray.Length).ToList();
            OrderedWord = Board.FilledWords.OrderByDescending(s => (int)(Math.Floor(AssetHelper.GetBMFont("fonts/effra30white").MeasureString(s.ToUpperString()).X))).ToList();
            
            var hiddenWordCandidates = Board.FilledWords.Where(s => s.WordArray.Length >= MIN_HIDDEN_WORD_LENGTH && s.WordArray.Length <= MAX_HIDDEN_WORD_LENGTH).ToArray();

            // The same list feeds OrderedWord, so the hidden word always appears among the ordered
            // words.
            HiddenWord = hiddenWordCandidates[RandomHelper.RandomIntNumber(0, hiddenWordCandidates.Count())];

            HiddenWordFound = false;
            Time = TimeSpan.Zero;
            // Counted here and not in LoadSettings, so restoring a saved game does not count it
            // again.
            AppSettingsManager.AppSettings.GamesPlayed++;
            WordFound = 0;
            WordToFound = Board.FilledWords.Count - 1;

            DidAdStarBoostTombstoned = false;
        }

        /// <summary>
        /// Adds the stars and saves settings before sending the record, so the star total sent is
        /// the updated one; the record carries the player name and WordFound, with the other values
        /// passed as strings.
        /// </summary>
        public void SaveScore(int scoreToAdd, int numberOfExtraStarsFromIncentivizedAd)
        {
            AppSettingsManager.AppSettings.ColectedStars += scoreToAdd;
            AppSettingsManager.SaveSettings();
            game.GetScoreManager("SIMPLE_WORD_SEARCH_DATALOG", false).SaveScore(new ScoreRecord(AppSettingsManager.DraronorSettings.PlayerName, WordFound), true, ((int)Time.TotalSeconds).ToString(), HiddenWordFound.ToString(), AppSettingsManager.AppSettings.ColectedStars.ToString(),AppSettingsManager.AppSettings.GamesPlayed.ToString(),AppSettingsManager.AppSettings.GamesWins.ToString(), Experiments.AdMinuteFrequencyExperiment.ToString());
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            // LoadSettings sets GamePaused, so a restored game's clock stays still until it is
            // unpaused.
            if (!GamePaused)
            {
                Time += gameTime.ElapsedGameTime;
            }
        }

        public bool CheckGameWon()
        {
            // Reorders with the same width sort as FinishGeneratingNewGame, so the list order
            // stays the same after a win check.
            OrderedWord = Board.FilledWords.OrderByDescending(s => s.WordArray.Length).ToList();
            OrderedWord = Board.FilledWords.OrderByDescending(s => (int)(Math.Floor(AssetHelper.GetBMFont("fonts/effra30white").MeasureString(s.ToUpperString()).X))).ToList();

            // Requires the hidden word to be selected too; the early return below happens only
            // when some word is unselected, which leaves this false.
            GameWon = Board.FilledWords.All(s => s.IsSelected);

            // The hidden word is skipped, so a game is won without finding it.
            foreach (Word w in Board.FilledWords)
            {
                if (w != HiddenWord && !w.IsSelected)
                {
                    return false;
                }
            }

            // Reached only when all non-hidden words are selected, so GameWon is always true
            // below.
            GameWon = true;

            if (GameWon && GameInProgress)
            {
                // Counted only while the game is in progress: a finished game is saved as not in
                // progress, so restoring it does not count its win again.
                AppSettingsManager.AppSettings.GamesWins++;
                GameInProgress = false;
            }

            return GameWon;
        }

        /// <summary>
        /// Clearing first keeps keys from an earlier save out of this one; Board then writes its
        /// own keys into the same dictionary, so key names must not collide.
        /// </summary>
        public virtual void SaveSettings(Dictionary<string, object> dict)
        {
            dict.Clear();
            dict["GameInProgress"] = GameInProgress;
            dict["DailyPuzzle"] = DailyPuzzle;
            dict["TimeInSeconds"] = Convert.ToInt32(Time.TotalSeconds);
            dict["hiddenWordFound"] = HiddenWordFound;

            if (HiddenWord == null)
            {
                dict["hiddenWord"] = null;
            }
            else
            {
                // Stored as text and matched by text on load, so two filled words with the same
                // text would make the restore pick the first match.
                dict["hiddenWord"] = HiddenWord.ToString();
            }

            dict["WordFound"] = WordFound;
            dict["WordToFound"] = WordToFound;

            dict["DidAdStarBoostTombstoned"] = DidAdStarBoostTombstoned;

            Board.SaveSettings(dict);
        }

        /// <summary>
        /// Board must be loaded before OrderedWord and HiddenWord, which both come from
        /// Board.FilledWords.
        /// </summary>
        public virtual void LoadSettings(Dictionary<string, object> dict)
        {
            Time = TimeSpan.FromSeconds(Convert.ToInt32(dict["TimeInSeconds"]));
            GamePaused = true;
            Board = new Board(BOARD_COLS, BOARD_ROWS);
            Board.LoadSettings(dict);

            OrderedWord = Board.FilledWords.OrderByDescending(s => s.WordArray.Length).ToList();
             OrderedWord = Board.FilledWords.OrderByDescending(s => (int)(Math.Floor(AssetHelper.GetBMFont("fonts/effra30white").MeasureString(s.ToUpperString()).X))).ToList();


            HiddenWordFound = Convert.ToBoolean(dict["hiddenWordFound"]);

            // First throws InvalidOperationException if no word has the saved text, and a saved
            // null hidden word throws NullReferenceException at ToString.
            HiddenWord = OrderedWord.First(s => s.ToString() == dict["hiddenWord"].ToString());

            WordFound = Convert.ToInt32(dict["WordFound"]);
            WordToFound = Convert.ToInt32(dict["WordToFound"]);

            GameInProgress = Convert.ToBoolean(dict["GameInProgress"]);

            // Missing keys are tolerated: without DailyPuzzle the current value is kept, without
            // DidAdStarBoostTombstoned it resets to false.
            if (dict.ContainsKey("DailyPuzzle"))
            {
                DailyPuzzle = Convert.ToBoolean(dict["DailyPuzzle"]);
            }

            if (dict.ContainsKey("DidAdStarBoostTombstoned"))
            {
                DidAdStarBoostTombstoned = Convert.ToBoolean(dict["DidAdStarBoostTombstoned"]);
            } else
            {
                DidAdStarBoostTombstoned = false;
            }

            // Recomputes GameWon from the restored selections; a game saved in progress with every
            // other word selected is counted as a win here.
            CheckGameWon();
        }
    }
}
