using System;
using System.Collections.Generic;
using Draronor;
using GameCore;
using WordSearch.GameModel;

namespace WordSearch.Tests.App
{
    [Collection(AppDataCollection.Name)]
    public class AppSettingsManagerTests
    {
        // Stands where GameModelUI stands for AppSettingsManager: it keeps an unfinished game in
        // the settings dictionary, with the board's own keys, and reads it back.
        private class GameInProgress : IAppSettings
        {
            public Board Board;
            public int Seconds;
            public bool ThrowOnSave;

            public void SaveSettings(Dictionary<string, object> dict)
            {
                if (ThrowOnSave)
                {
                    // What GameModel.SaveSettings does before a board exists.
                    throw new NullReferenceException();
                }
                dict.Clear();
                dict["GameInProgress"] = true;
                dict["TimeInSeconds"] = Seconds;
                Board.SaveSettings(dict);
            }

            public void LoadSettings(Dictionary<string, object> dict)
            {
                if (!dict.ContainsKey("GameInProgress"))
                {
                    return;
                }
                Seconds = Convert.ToInt32(dict["TimeInSeconds"]);
                Board = new Board(15, 12);
                Board.LoadSettings(dict);
            }
        }

        private static Board StarterBoard()
        {
            Board board = new Board(15, 12);
            board.LoadWords(PredefineGameBoards.WORDS[0].Split('-'));
            board.LoadCoordinates(PredefineGameBoards.COORDINATES[0].Split(';'));
            board.FilledWords[3].IsSelected = true;
            return board;
        }

        [Fact]
        public void SettingsAndTheUnfinishedGameSurviveARestart()
        {
            AppSettingsManager.AppSettings = new AppSettings { GamesPlayed = 12, ShowTimer = false };
            AppSettingsManager.DraronorSettings = new DraronorSettings { SFXEnabled = false };
            string playerId = AppSettingsManager.DraronorSettings.PlayerId;
            GameInProgress before = new GameInProgress { Board = StarterBoard(), Seconds = 75 };
            AppSettingsManager.RegisterAppSettings(before);
            AppSettingsManager.SaveSettings();

            // A new start: nothing in memory, the settings load, then a fresh model takes the game.
            AppSettingsManager.AppSettings = null;
            AppSettingsManager.DraronorSettings = null;
            AppSettingsManager.LoadSettings();
            GameInProgress after = new GameInProgress();
            AppSettingsManager.RegisterAppSettings(after);
            AppSettingsManager.LoadGameData();

            Assert.Equal(12, AppSettingsManager.AppSettings.GamesPlayed);
            Assert.False(AppSettingsManager.AppSettings.ShowTimer);
            Assert.False(AppSettingsManager.DraronorSettings.SFXEnabled);
            Assert.Equal(playerId, AppSettingsManager.DraronorSettings.PlayerId);
            Assert.Equal(75, after.Seconds);
            Assert.Equal(before.Board.FilledWords.Count, after.Board.FilledWords.Count);
            for (int i = 0; i < before.Board.FilledWords.Count; i++)
            {
                Assert.Equal(before.Board.FilledWords[i].ToString(), after.Board.FilledWords[i].ToString());
                Assert.Equal(before.Board.FilledWords[i].IsSelected, after.Board.FilledWords[i].IsSelected);
            }
            for (int x = 0; x < 15; x++)
            {
                for (int y = 0; y < 12; y++)
                {
                    Assert.Equal(before.Board.GetCharAt(x, y), after.Board.GetCharAt(x, y));
                }
            }
        }

        [Fact]
        public void AModelThatCannotSaveYetKeepsTheGameSavedBefore()
        {
            AppSettingsManager.AppSettings = new AppSettings();
            AppSettingsManager.DraronorSettings = new DraronorSettings();
            GameInProgress model = new GameInProgress { Board = StarterBoard(), Seconds = 30 };
            AppSettingsManager.RegisterAppSettings(model);
            AppSettingsManager.SaveSettings();

            // Later a save comes while the model has no board: the settings change is still
            // stored, and the game saved before stays.
            model.ThrowOnSave = true;
            AppSettingsManager.AppSettings.GamesPlayed = 3;
            AppSettingsManager.SaveSettings();

            AppSettingsManager.LoadSettings();
            GameInProgress after = new GameInProgress();
            AppSettingsManager.RegisterAppSettings(after);
            AppSettingsManager.LoadGameData();

            Assert.Equal(3, AppSettingsManager.AppSettings.GamesPlayed);
            Assert.Equal(30, after.Seconds);
            Assert.NotNull(after.Board);
        }

        [Fact]
        public void WithNoSavedFileTheDefaultsStart()
        {
            AppDataCollection.DeleteSettingsFile();
            AppSettingsManager.AppSettings = null;
            AppSettingsManager.DraronorSettings = null;
            GameInProgress model = new GameInProgress();
            AppSettingsManager.RegisterAppSettings(model);

            AppSettingsManager.LoadSettings();
            AppSettingsManager.LoadGameData();

            Assert.Equal(0, AppSettingsManager.AppSettings.GamesPlayed);
            Assert.True(AppSettingsManager.AppSettings.ShowTimer);
            Assert.NotNull(AppSettingsManager.DraronorSettings.PlayerId);
            Assert.Null(model.Board);
        }
    }
}
