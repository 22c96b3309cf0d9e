/*
 * Plays the daily puzzle and the settings dialog through GameTestHost by tapping buttons, picked
 * by index, on the menu, the game screen and dialogs. It checks what AppSettingsManager saved by
 * reloading it, as the next app start would. The first test works on plain AppSettings objects and
 * moves DailyPuzzleTimer back by hand to either side of the 18-hour boundary. The other tests
 * share the static managers, so each one begins with game.Reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Draronor;
using Draronor.Advertising;
using GameCore;
using Microsoft.Xna.Framework;
using WordSearch.GameModel;
using WordSearch.Screens;

namespace WordSearch.Tests.App
{
    // The daily puzzle from the main menu to its game over, and the settings dialog.
    [Collection(AppDataCollection.Name)]
    public class DailyAndSettingsTests
    {
        /// <summary>
        /// Indices of buttons on the main menu, on the game screen and in yes/no dialogs; several
        /// of these screens use index 0.
        /// </summary>
        private const int NewGameButton = 0;
        private const int SettingsButton = 2;
        private const int DailyButton = 3;
        private const int BackButton = 0;
        private const int ContinueButton = 0;
        private const int YesButton = 0;
        private const int NoButton = 1;

        /// <summary>
        /// Indices of the settings dialog's buttons; no test taps index 6.
        /// </summary>
        private const int CloseButton = 0;
        private const int SoundToggle = 1;
        private const int TimerToggle = 2;
        private const int ColorButton = 3;
        private const int GrayscaleButton = 4;
        private const int ResetButton = 5;
        private const int AboutButton = 7;

        [Fact]
        public void TheFirstDailyPuzzleIsARandomOneThenTheNextComes18HoursAfterTheLast()
        {
            AppSettings settings = new AppSettings();
            // Starting from a new AppSettings, the check must make a puzzle available, pick an
            // index in range and set the timer to about now.
            settings.CheckDailyPuzzle();
            Assert.True(settings.DailyPuzzleAvailable);
            Assert.InRange(settings.DailyPuzzleIndex, 0, AppSettings.DAILY_PUZZLE_WORDS_LIST_COUNTER - 1);
            Assert.InRange(DateTime.Now - settings.DailyPuzzleTimer, TimeSpan.Zero, TimeSpan.FromMinutes(1));
            // Ten new settings must not all pick the same first index; this can fail only if every
            // random draw lands on one value.
            int[] firsts = Enumerable.Range(0, 10).Select(i =>
            {
                AppSettings other = new AppSettings();
                other.CheckDailyPuzzle();
                return other.DailyPuzzleIndex;
            }).ToArray();
            Assert.True(firsts.Distinct().Count() > 1);

            // Played, then checked again before 18 hours have passed: nothing new.
            settings.DailyPuzzleAvailable = false;
            settings.DailyPuzzleIndex = 139;
            // The timer is set 17 hours 59 minutes back, one minute short of 18 hours, so the
            // check must change nothing.
            settings.DailyPuzzleTimer = DateTime.Now.AddHours(-18).AddMinutes(1);
            settings.CheckDailyPuzzle();
            Assert.False(settings.DailyPuzzleAvailable);
            Assert.Equal(139, settings.DailyPuzzleIndex);

            // 18 hours after the last one the next is there, after the last of the 140 the first.
            settings.DailyPuzzleTimer = DateTime.Now.AddHours(-18).AddSeconds(-1);
            // From index 139, the last of the 140, the next index wraps to 0, and the timer moves
            // to now rather than to the old time plus 18 hours.
            settings.CheckDailyPuzzle();
            Assert.True(settings.DailyPuzzleAvailable);
            Assert.Equal(0, settings.DailyPuzzleIndex);
            Assert.InRange(DateTime.Now - settings.DailyPuzzleTimer, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        // After the daily win, Continue offers a video for another daily puzzle; Yes plays it and
        // starts a new daily board.
        [Fact]
        public void TheDailyPuzzleStartsFromTheMenuOverARunningGameItsWinAddsFiveStarsAndAVideoGivesAnother()
        {
            GameTestHost.Run(game =>
            {
                game.Reset();
                // Making a daily puzzle available and forcing index 0 gives the menu's daily
                // button the caption of the first theme.
                AppSettingsManager.AppSettings.CheckDailyPuzzle();
                AppSettingsManager.AppSettings.DailyPuzzleIndex = 0;
                // A normal game is started and then left first, so that the daily puzzle starts
                // over a running game.
                game.Tap(game.Menu, NewGameButton);
                game.WaitForBoard();
                game.Tap(game.Model, BackButton);
                game.FinishTransitions();
                Assert.Equal("Hot Summer", game.Menu.DrawMode.Buttons[DailyButton].Caption.Trim());

                game.Tap(game.Menu, DailyButton);
                NewGameDialog dialog = Assert.IsType<NewGameDialog>(game.Menu.ActiveChild);
                Assert.True(dialog.IsDalyPuzzle);
                game.Tap(dialog, YesButton);
                game.WaitForBoard();
                Assert.False(AppSettingsManager.AppSettings.DailyPuzzleAvailable);
                Assert.True(AppSettingsManager.AppSettings.PlayingDailyPuzzle);
                Assert.True(game.Model.DailyPuzzle);
                // Every placed word must appear in the theme's word list under
                // Content/dailypuzzle.
                string[] theme = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Content", "dailypuzzle", "hot_summer.txt"));
                Assert.All(game.Model.Board.FilledWords, w => Assert.Contains(w.ToString(), theme));

                // The hidden word is left out, and finding the rest must still win; ToList takes
                // the words before any of them is found.
                foreach (Word word in game.Model.Board.FilledWords.Where(w => w != game.Model.HiddenWord).ToList())
                {
                    game.Find(word);
                }
                Assert.True(game.Model.GameWon);
                // 2.5 seconds of game time lets the win play out before the game-over dialog is
                // checked.
                game.StepFor(TimeSpan.FromSeconds(2.5));
                DailyGameOverDialog over = Assert.IsType<DailyGameOverDialog>(game.Model.ActiveChild);
                // The test waits up to 60 seconds for a DailyPuzzle video to be ready, so that the
                // offer after Continue has a video to play.
                game.StepUntil(() => AdManager.Instance.VideoAdController.IsVideoAvailable(VideoAdZone.DailyPuzzle), TimeSpan.FromSeconds(60));
                game.Tap(over, ContinueButton);
                game.StepFor(TimeSpan.FromSeconds(1));

                // The stars are saved, and the daily is used up until the next one.
                AppSettingsManager.LoadSettings();
                Assert.Equal(5, AppSettingsManager.AppSettings.ColectedStars);
                Assert.False(AppSettingsManager.AppSettings.PlayingDailyPuzzle);
                Assert.False(AppSettingsManager.AppSettings.DailyPuzzleAvailable);

                // The won board is kept to show that Yes builds a new board and does not reuse the
                // old one.
                Board won = game.Model.Board;
                game.Tap(Assert.IsType<DailyWatchAdForNewDailyDialog>(game.Model.ActiveChild), YesButton);
                game.WaitForBoard();
                Assert.NotSame(won, game.Model.Board);
                Assert.True(game.Model.DailyPuzzle);
                Assert.True(AppSettingsManager.AppSettings.PlayingDailyPuzzle);
                Assert.All(game.Model.Board.FilledWords, w => Assert.Contains(w.ToString(), theme));
            });
        }

        [Fact]
        public void EachSettingsChoiceIsSavedForTheNextStart()
        {
            GameTestHost.Run(game =>
            {
                // At the first start, with no game yet.
                game.Reset();
                game.Tap(game.Menu, SettingsButton);
                SettingsDialog settings = Assert.IsType<SettingsDialog>(game.Menu.ActiveChild);
                // A reload follows each tap, so every assert reads the value written to disk and
                // not just the one held in memory.
                void TapThenRestart(int button)
                {
                    game.Tap(settings, button);
                    AppSettingsManager.LoadSettings();
                }

                TapThenRestart(SoundToggle);
                Assert.False(AppSettingsManager.DraronorSettings.SFXEnabled);
                TapThenRestart(TimerToggle);
                Assert.False(AppSettingsManager.AppSettings.ShowTimer);
                TapThenRestart(GrayscaleButton);
                Assert.True(AppSettingsManager.AppSettings.IsGrayscaleColors);
                game.Tap(settings, CloseButton);
                Assert.Null(game.Menu.ActiveChild);

                // Later, over a game with grey lines: closing recolours them.
                game.Tap(game.Menu, NewGameButton);
                game.WaitForBoard();
                // Grey lines have equal red, green and blue channels in every colour.
                Assert.All(LineColors(game.Model), c => Assert.True(c.R == c.G && c.G == c.B));
                game.Tap(game.Model, BackButton);
                game.FinishTransitions();
                game.Tap(game.Menu, SettingsButton);
                TapThenRestart(ColorButton);
                Assert.False(AppSettingsManager.AppSettings.IsGrayscaleColors);
                game.Tap(settings, CloseButton);
                // After Color and Close, at least one line must have unequal channels, so closing
                // recolours the running game.
                Assert.Contains(LineColors(game.Model), c => c.R != c.G || c.G != c.B);
            });
        }

        // The colours of the game's lines, as the game saves them.
        private static Color[] LineColors(GameModelUI model)
        {
            // SaveSettings writes WordColors as packed colour values separated by semicolons,
            // which are parsed back here into Color values.
            Dictionary<string, object> saved = new Dictionary<string, object>();
            model.SaveSettings(saved);
            return saved["WordColors"].ToString().Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(v => new Color { PackedValue = Convert.ToUInt32(v) }).ToArray();
        }

        [Fact]
        public void ResetAsksAndYesSetsTheCollectedStarsToZeroForGood()
        {
            GameTestHost.Run(game =>
            {
                game.Reset();
                // 12 stars are saved first, so the No branch can be checked against a known value.
                AppSettingsManager.AppSettings.ColectedStars = 12;
                AppSettingsManager.SaveSettings();
                game.Tap(game.Menu, SettingsButton);
                JalviNoComponent settings = game.Menu.ActiveChild;

                game.Tap(settings, ResetButton);
                game.Tap(Assert.IsType<ResetConfirmDialog>(settings.ActiveChild), NoButton);
                Assert.Null(settings.ActiveChild);
                Assert.Equal(12, AppSettingsManager.AppSettings.ColectedStars);

                game.Tap(settings, ResetButton);
                game.Tap(settings.ActiveChild, YesButton);
                Assert.Null(settings.ActiveChild);
                Assert.Equal(0, AppSettingsManager.AppSettings.ColectedStars);
                // The reload shows that the zero was written to the file and not only set in
                // memory.
                AppSettingsManager.LoadSettings();
                Assert.Equal(0, AppSettingsManager.AppSettings.ColectedStars);
            });
        }

        // About shows the instructions page, whose version element the version script fills when
        // the page has loaded; the close button hides it again.
        [Fact]
        public void AboutShowsTheInstructionsPageWithTheAppVersion()
        {
            GameTestHost.Run(game =>
            {
                game.Reset();
                game.Tap(game.Menu, SettingsButton);
                JalviNoComponent settings = game.Menu.ActiveChild;

                // Printed.During collects the log output from the tap and one second of steps; the
                // WebView lines name the file that was shown.
                string printed = Printed.During(() =>
                {
                    game.Tap(settings, AboutButton);
                    game.StepFor(TimeSpan.FromSeconds(1));
                });

                // The captured path is the instructions page's file; the same path must then
                // appear in the script-evaluation line and in the hide line after Close.
                Match shown = Regex.Match(printed, @"\[WebView\] shown: file://(\S+instructions\.html)");
                Assert.True(shown.Success);
                Assert.Matches(@"\[WebView\] evaluate script \(\d+ chars\) on file://" + Regex.Escape(shown.Groups[1].Value), Printed.All);
                Assert.Contains("class=\"app-version\"", File.ReadAllText(shown.Groups[1].Value));
                // The page's version text comes from this injector script, which must set the
                // element's text to the version.
                Assert.Contains("textContent = '1.0'", JavascriptUtils.GetJavascriptHtmlVersionInjectorCode());

                printed = Printed.During(() => game.Tap(settings.ActiveChild, CloseButton));

                Assert.Contains("[WebView] hidden: file://" + shown.Groups[1].Value, printed);
            });
        }
    }
}
