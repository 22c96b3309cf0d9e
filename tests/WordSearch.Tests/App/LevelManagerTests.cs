/*
 * Walks LevelManager's star thresholds from zero up to the last one that can still raise the
 * level. Each count is checked against its level's range, and then the test checks that the level
 * stays at 26 beyond the last threshold.
 */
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
            // next - 1 is the last count of the current level, and reaching next adds exactly one
            // level.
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
    }
}
