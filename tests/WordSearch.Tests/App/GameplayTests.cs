/*
 * Drives the regular game end to end on the shared host. Every test runs its steps on the game's
 * thread through GameTestHost.Run and begins with StartNewGame, which resets to default settings,
 * taps New game and waits for the board. Words are found by dragging between their end cells, and
 * buttons are tapped by their index in the screen's draw-mode buttons. Results are read from the
 * model and from AppSettingsManager, sometimes after saving and reloading to show what persists.
 * Because the host game is shared, each test relies on that reset to start from a known state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draronor;
using GameCore;
using GameCore.BoardGenerators;
using WordSearch.Screens;

namespace WordSearch.Tests.App
{
    // The regular game through its screens, with a finger on the board and on the buttons.
    [Collection(AppDataCollection.Name)]
    public class GameplayTests
    {
        /// <summary>
        /// Indexes into a screen's DrawMode.Buttons, so the same number names different buttons on
        /// the menu, the game screen and the dialogs; that is why BackButton and YesButton share 0
        /// with NewGameButton.
        /// </summary>
        private const int NewGameButton = 0;
        private const int ContinueButton = 1;
        private const int BackButton = 0;
        private const int YesButton = 0;
        private const int NoButton = 1;
        private const int RateButton = 0;

        /// <summary>
        /// The board's words minus the secret word, which the list does not show; finding only
        /// these is enough to win.
        /// </summary>
        private static List<Word> ListedWords(HostGame game)
        {
            return game.Model.Board.FilledWords.Where(w => w != game.Model.HiddenWord).ToList();
        }

        [Fact]
        public void ADragFromAWordsFirstToLastLetterOrBackFindsItOnce()
        {
            GameTestHost.Run(game =>
            {
                game.StartNewGame();
                Board board = game.Model.Board;
                List<Word> words = ListedWords(game);

                game.Find(words[0]);
                game.Find(words[1], reverse: true);
                // Finding words[0] a second time must not count again, so the totals below stay at
                // 2.
                game.Find(words[0]);

                Assert.True(words[0].IsSelected);
                Assert.True(words[1].IsSelected);
                Assert.Equal(2, game.Model.WordFound);
                // Reset gave fresh AppSettings, so this saved total holds only this board's finds.
                Assert.Equal(2, AppSettingsManager.AppSettings.WordsFound);

                // A bent drag, and a straight one over letters that spell no word either way.
                game.Drag(new GridPoint(0, 0), new GridPoint(1, 2));
                // Takes the first row y whose cells (0,y) to (2,y) spell no word forwards or
                // backwards; First throws if every row spells one.
                GridPoint start = Enumerable.Range(0, board.Rows).Select(y => new GridPoint(0, y)).First(p => !SpellsAWord(board, p));
                game.Drag(start, new GridPoint(2, start.Y));

                Assert.Equal(2, game.Model.WordFound);
                // Neither the bent drag nor the wordless straight drag selected anything.
                Assert.Equal(2, board.FilledWords.Count(w => w.IsSelected));
            });
        }

        /// <summary>
        /// Reads three letters going along X from start and compares them, both ways, with each
        /// placed word's text, so only three-letter words can match.
        /// </summary>
        private static bool SpellsAWord(Board board, GridPoint start)
        {
            string text = "" + board.GetCharAt(start.X, start.Y) + board.GetCharAt(start.X + 1, start.Y) + board.GetCharAt(start.X + 2, start.Y);
            string back = new string(text.Reverse().ToArray());
            return board.FilledWords.Any(w => w.ToString() == text || w.ToString() == back);
        }

        [Fact]
        public void FindingEveryListedWordWinsOnceWithoutTheSecretWord()
        {
            GameTestHost.Run(game =>
            {
                game.StartNewGame();
                // The count before this game; only a rise of exactly one is checked.
                int wins = AppSettingsManager.AppSettings.GamesWins;

                foreach (Word word in ListedWords(game))
                {
                    Assert.False(game.Model.GameWon);
                    game.Find(word);
                }

                Assert.True(game.Model.GameWon);
                Assert.False(game.Model.GameInProgress);
                // The secret word was never dragged, yet the game is won.
                Assert.False(game.Model.HiddenWordFound);
                Assert.Equal(wins + 1, AppSettingsManager.AppSettings.GamesWins);

                // The finished game stays saved; loading it at the next start counts no new win.
                AppSettingsManager.SaveSettings();
                AppSettingsManager.LoadSettings();
                AppSettingsManager.LoadGameData();
                Assert.True(game.Model.GameWon);
                // Reloading the finished game must not add a second win.
                Assert.Equal(wins + 1, AppSettingsManager.AppSettings.GamesWins);

                // The game-over dialog opens only after a delay, so 2.5 seconds of game time are
                // run first.
                game.StepFor(TimeSpan.FromSeconds(2.5));
                Assert.IsType<GameOverDialog>(game.Model.ActiveChild);
            });
        }

        [Fact]
        public void TheGameOverDialogGivesAStarForTheWinTheSecretWordAndFinishingInTenMinutes()
        {
            GameTestHost.Run(game =>
            {
                game.StartNewGame();
                // FilledWords includes the secret word, so this board also earns the secret-word
                // star.
                foreach (Word word in game.Model.Board.FilledWords)
                {
                    game.Find(word);
                }
                Assert.True(game.Model.HiddenWordFound);
                // Three stars: one for the win, one for the secret word and one for finishing
                // before THREE_STAR_TIME.
                Assert.Equal(3, FinishGameOver(game));

                // New game in the dialog saved those stars and started the next board.
                game.WaitForBoard();
                Assert.True(game.Model.GameInProgress);
                Assert.False(game.Model.HiddenWordFound);
                // Moving the clock one second past THREE_STAR_TIME and skipping the secret word
                // leaves only the win star, so the total goes from 3 to 4.
                game.Model.Time = GameOverDialog.THREE_STAR_TIME + TimeSpan.FromSeconds(1);
                foreach (Word word in ListedWords(game))
                {
                    game.Find(word);
                }
                Assert.Equal(4, FinishGameOver(game));
            });
        }

        // Waits for the game-over dialog, presses its New game button and returns the stars
        // collected by then.
        private static int FinishGameOver(HostGame game)
        {
            Assert.True(game.Model.GameWon);
            game.StepFor(TimeSpan.FromSeconds(2.5));
            GameOverDialog dialog = Assert.IsType<GameOverDialog>(game.Model.ActiveChild);
            // New game shows once the stars have flown into the letter bar; until then taps on
            // it do nothing.
            game.StepUntil(() =>
            {
                // Each tap runs two frames, so this loop also moves the star animation forward
                // until the button starts to work.
                game.Tap(dialog, NewGameButton);
                return game.Model.ActiveChild == null;
            }, TimeSpan.FromSeconds(60));
            return AppSettingsManager.AppSettings.ColectedStars;
        }

        // New game after the fourth game's win asks for a review; Rate opens the game's store
        // page and is remembered, so the prompt does not come back.
        [Fact]
        public void RateInTheReviewPromptOpensTheStoreAndIsRemembered()
        {
            GameTestHost.Run(game =>
            {
                game.StartNewGame();
                // Sets the played-games count so that New game after this win brings up the review
                // prompt.
                AppSettingsManager.AppSettings.GamesPlayed = 4;
                foreach (Word word in ListedWords(game))
                {
                    game.Find(word);
                }
                game.StepFor(TimeSpan.FromSeconds(2.5));
                GameOverDialog dialog = Assert.IsType<GameOverDialog>(game.Model.ActiveChild);
                game.StepUntil(() =>
                {
                    game.Tap(dialog, NewGameButton);
                    // Here New game opens the review dialog on top of the game-over dialog instead
                    // of closing it.
                    return dialog.ActiveChild != null;
                }, TimeSpan.FromSeconds(60));
                // Lets the review dialog finish opening before its Rate button is tapped.
                game.StepFor(TimeSpan.FromSeconds(1));

                string printed = Printed.During(() => game.Tap(Assert.IsType<ReviewDialog>(dialog.ActiveChild), RateButton));

                // The store intent is seen only in the text printed while the tap runs.
                Assert.Contains("[StartActivity] Intent { act=android.intent.action.VIEW dat=market://details?id=com.draronor.simplewordsearch", printed);
                Assert.Null(game.Model.ActiveChild);
                // Reloading shows that the flag was written to storage and not only set in memory.
                AppSettingsManager.LoadSettings();
                Assert.True(AppSettingsManager.AppSettings.ReviewedGameAlready);
            });
        }

        [Fact]
        public void AGameInProgressIsThereAfterARestartPausedUntilTouched()
        {
            GameTestHost.Run(game =>
            {
                game.StartNewGame();
                List<Word> words = ListedWords(game);
                game.Find(words[0]);
                game.Find(words[1]);
                game.Model.Time = TimeSpan.FromSeconds(95);
                // Model.SaveSettings writes the game's state into this dictionary; a second
                // snapshot taken after the reload is compared with it.
                Dictionary<string, object> saved = new Dictionary<string, object>();
                game.Model.SaveSettings(saved);
                AppSettingsManager.SaveSettings();

                // Another board takes the memory, Back goes to the menu, and the app is closed; at
                // the next start the settings load and the model takes the saved game.
                game.Model.NewGame(new PrilarenBoardGenerator());
                game.WaitForBoard();
                game.Tap(game.Model, BackButton);
                game.FinishTransitions();
                Assert.True(game.Menu.Visible);
                // Clearing AppSettings makes LoadSettings rebuild them from what was saved, as at
                // a fresh start.
                AppSettingsManager.AppSettings = null;
                AppSettingsManager.LoadSettings();
                AppSettingsManager.LoadGameData();

                game.Tap(game.Menu, ContinueButton);
                game.FinishTransitions();
                Assert.True(game.Model.Visible);
                Dictionary<string, object> restored = new Dictionary<string, object>();
                game.Model.SaveSettings(restored);
                // Both snapshots are sorted by key, so only their entries are compared and not the
                // order they were added in.
                Assert.Equal(saved.OrderBy(kv => kv.Key), restored.OrderBy(kv => kv.Key));
                Assert.True(game.Model.GamePaused);
                // Frames have run since the reload, yet the clock of a paused game has not moved.
                Assert.Equal(TimeSpan.FromSeconds(95), game.Model.Time);

                // A press and release on a single cell is enough to unpause the game, and the
                // clock then runs again.
                game.Drag(new GridPoint(0, 0), new GridPoint(0, 0));
                Assert.False(game.Model.GamePaused);
                Assert.True(game.Model.Time > TimeSpan.FromSeconds(95));
            });
        }

        [Fact]
        public void NewGameWhileAGameRunsAsksFirst()
        {
            GameTestHost.Run(game =>
            {
                game.StartNewGame();
                // Kept so the test can tell whether the board was replaced.
                Board running = game.Model.Board;
                game.Tap(game.Model, BackButton);
                game.FinishTransitions();

                game.Tap(game.Menu, NewGameButton);
                NewGameDialog dialog = Assert.IsType<NewGameDialog>(game.Menu.ActiveChild);
                game.Tap(dialog, NoButton);
                Assert.Null(game.Menu.ActiveChild);
                game.StepFor(TimeSpan.FromSeconds(1));
                Assert.True(game.Menu.Visible);
                // No kept the running board and the game.
                Assert.Same(running, game.Model.Board);
                Assert.True(game.Model.GameInProgress);

                game.Tap(game.Menu, NewGameButton);
                game.Tap(Assert.IsType<NewGameDialog>(game.Menu.ActiveChild), YesButton);
                game.WaitForBoard();
                Assert.NotSame(running, game.Model.Board);
                Assert.True(game.Model.GameInProgress);
                // Yes starts a regular game, not the daily puzzle.
                Assert.False(AppSettingsManager.AppSettings.PlayingDailyPuzzle);
            });
        }
    }
}
