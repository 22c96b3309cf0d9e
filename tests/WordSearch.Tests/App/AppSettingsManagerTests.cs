/*
 * Checks how AppSettingsManager's save and load treat the game model's state, running inside
 * GameTestHost and sharing the static managers with the other app-data tests. The first test saves
 * a game with one found word, then saves again while the model has no board, and expects a load to
 * bring back the earlier game along with the newer settings value. The second test deletes the
 * file and clears both static settings objects, then expects a load to create new ones and leave
 * the model without a board.
 */
using System.Collections.Generic;
using Draronor;

namespace WordSearch.Tests.App
{
    // The settings file with the game's model registered, as SimpleWordSearchGame registers it.
    [Collection(AppDataCollection.Name)]
    public class AppSettingsManagerTests
    {
        [Fact]
        public void AModelThatCannotSaveYetKeepsTheGameSavedBefore()
        {
            GameTestHost.Run(game =>
            {
                game.StartNewGame();
                game.Find(game.Model.Board.FilledWords[0]);
                Dictionary<string, object> saved = new Dictionary<string, object>();
                // The model's own dictionary from this point is the baseline that the restored
                // game is compared against, so it must be taken before the board is dropped.
                game.Model.SaveSettings(saved);
                AppSettingsManager.SaveSettings();

                // Later a save comes while the model has no board: the settings change is still
                // stored, and the game saved before stays.
                game.Model.Board = null;
                AppSettingsManager.AppSettings.GamesPlayed = 3;
                AppSettingsManager.SaveSettings();

                AppSettingsManager.LoadSettings();
                AppSettingsManager.LoadGameData();

                Assert.Equal(3, AppSettingsManager.AppSettings.GamesPlayed);
                Dictionary<string, object> restored = new Dictionary<string, object>();
                game.Model.SaveSettings(restored);
                // Both dictionaries come from the same SaveSettings call, so any saved field of
                // the game that differs after the reload fails here.
                Assert.Equal(saved, restored);
            });
        }

        [Fact]
        public void WithNoSavedFileNewSettingsStartAndNoGameIsLoaded()
        {
            GameTestHost.Run(game =>
            {
                game.Reset();
                AppDataCollection.DeleteSettingsFile();
                // Nulling both static objects makes the non-null results below come from
                // LoadSettings itself, not from what earlier tests left behind.
                AppSettingsManager.AppSettings = null;
                AppSettingsManager.DraronorSettings = null;

                AppSettingsManager.LoadSettings();
                AppSettingsManager.LoadGameData();

                Assert.NotNull(AppSettingsManager.AppSettings);
                Assert.NotNull(AppSettingsManager.DraronorSettings);
                Assert.Null(game.Model.Board);
            });
        }
    }
}
