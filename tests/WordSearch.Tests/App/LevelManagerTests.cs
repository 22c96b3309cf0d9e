using System;
using System.IO;
using System.Linq;
using Draronor;

namespace WordSearch.Tests.App
{
    public class LevelManagerTests
    {
        [Fact]
        public void EachNewStarTotalThresholdRaisesTheLevelByOneUntilAllLettersAreUnlocked()
        {
            Assert.Equal(0, LevelManager.GetLevelFromScore(0));
            // GameOverDialog animates a short first level differently (toAllLevelScore <= 2).
            Assert.InRange(LevelManager.GetScoreForNextLevel(0), 1, 2);

            int stars = 0;
            for (; LevelManager.CanUpdateLevel(LevelManager.GetScoreForNextLevel(stars)); stars++)
            {
                int level = LevelManager.GetLevelFromScore(stars);
                int down = LevelManager.GetCurrentLevelDownScore(stars);
                int next = LevelManager.GetScoreForNextLevel(stars);
                Assert.InRange(stars, down, next - 1);
                Assert.Equal(level, LevelManager.GetLevelFromScore(down));
                Assert.Equal(next == stars + 1 ? level + 1 : level, LevelManager.GetLevelFromScore(stars + 1));
            }

            Assert.Equal(26, LevelManager.GetLevelFromScore(stars));
            Assert.Equal(26, LevelManager.GetLevelFromScore(stars + 1000));
            Assert.False(LevelManager.CanUpdateLevel(LevelManager.GetScoreForNextLevel(stars + 1000)));
        }

        [Fact]
        public void EveryDailyWordListHasAFileTheGeneratorCanUse()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "WordSearch.sln")))
            {
                root = Path.GetDirectoryName(root);
            }
            string dir = Path.Combine(root, "003_Draronor", "Content", "dailypuzzle");

            string[] names = LevelManager.DAILY_PUZZLE_WORDS_FILES;
            Assert.Equal(AppSettings.DAILY_PUZZLE_WORDS_LIST_COUNTER, names.Length);
            Assert.Equal(names.OrderBy(n => n), Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n));

            foreach (string name in names)
            {
                // MainMenu.GetPuzzleName capitalises each '_'-separated part of the name.
                Assert.Matches("^[a-z]+(_[a-z]+)*\\.txt$", name);

                string[] words = File.ReadAllLines(Path.Combine(dir, name));
                Assert.All(words, w => Assert.Matches("^[a-z]{3,12}$", w));
                Assert.Equal(words.Length, words.Distinct().Count());

                // PrilarenBoardGenerator picks words of every length from the shortest to the
                // longest less one, and GameModel hides a placed word of 7 to 11 letters.
                int longest = words.Max(w => w.Length);
                for (int length = words.Min(w => w.Length); length < longest; length++)
                {
                    Assert.True(words.Any(w => w.Length == length), name + " has no word of " + length + " letters");
                }
                Assert.True(words.Count(w => w.Length >= 7 && w.Length <= 11) >= 3, name);
            }
        }
    }
}
