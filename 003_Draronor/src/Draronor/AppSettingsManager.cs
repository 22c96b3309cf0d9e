/*
 * Owns the live settings (AppSettings and DraronorSettings) and keeps them in one file in the
 * app's private storage. SaveSettings first lets the registered IAppSettings (the game model) write
 * the unfinished game into AppSettings.CurrentGameData, then stores GameSerializationData's JSON.
 * LoadSettings restores that JSON, or starts from fresh defaults. LoadGameData hands
 * CurrentGameData back to the registered IAppSettings; it is a step of its own because the game
 * model can only take a saved game once it is initialized and the fonts are loaded (it measures
 * the words with them).
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;

namespace Draronor
{
    public static class AppSettingsManager
    {
        private const string Tag = "AppSettingsManager";

        /// <summary>
        /// Name of the settings file in app-private storage (Context.OpenFileOutput).
        /// </summary>
        public const string SettingsFileName = "settings.json";

        private static readonly object _lock = new object();

        private static IAppSettings _appSettings;

        /// <summary>
        /// The score managers keep their local scores in CurrentGameData, beside the game's keys.
        /// </summary>
        private static readonly List<IAppSettings> _scoreManagers = new List<IAppSettings>();

        public static AppSettings AppSettings { get; set; }

        public static DraronorSettings DraronorSettings { get; set; }

        /// <summary>
        /// The object whose SaveSettings/LoadSettings fill and read CurrentGameData. Registering
        /// loads nothing; call LoadGameData once it can take the saved game.
        /// </summary>
        public static void RegisterAppSettings(IAppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        /// <summary>
        /// Hands a new score manager the scores saved before; every later save stores its list
        /// again.
        /// </summary>
        public static void RegisterScoreManager(IAppSettings scoreManager)
        {
            lock (_lock)
            {
                _scoreManagers.Add(scoreManager);
                if (AppSettings != null)
                    scoreManager.LoadSettings(AppSettings.CurrentGameData);
            }
        }

        /// <summary>
        /// Lets the registered IAppSettings write the game into CurrentGameData, then writes the
        /// settings file. The game writes into a fresh dictionary that replaces CurrentGameData only
        /// when the write succeeds: a model with no board yet (its SaveSettings throws) keeps the
        /// game saved earlier.
        /// </summary>
        public static void SaveSettings()
        {
            lock (_lock)
            {
                if (AppSettings == null || DraronorSettings == null)
                    return;

                if (_appSettings != null)
                {
                    Dictionary<string, object> gameData = new Dictionary<string, object>();
                    try
                    {
                        _appSettings.SaveSettings(gameData);
                        AppSettings.CurrentGameData = gameData;
                    }
                    catch (Exception e)
                    {
                        DraronorEventLogger.Debug(Tag, "game data not saved: " + e.Message);
                    }
                }

                foreach (IAppSettings scoreManager in _scoreManagers)
                    scoreManager.SaveSettings(AppSettings.CurrentGameData);

                string s = GameSerializationData.SerializeToString();
                if (s == null)
                    return;

                try
                {
                    using (Stream stream = Application.Context.OpenFileOutput(SettingsFileName, FileCreationMode.Private))
                    using (StreamWriter writer = new StreamWriter(stream))
                    {
                        writer.Write(s);
                    }
                }
                catch (Exception e)
                {
                    DraronorEventLogger.LogAsync(Tag, "SaveSettings failed: " + e, true);
                }
            }
        }

        /// <summary>
        /// Restores the settings file. A missing or unreadable file, or one the restore refuses,
        /// leaves fresh defaults. The saved game stays in CurrentGameData for LoadGameData.
        /// </summary>
        public static void LoadSettings()
        {
            lock (_lock)
            {
                AppSettings = null;
                DraronorSettings = null;

                string s = null;
                try
                {
                    using (Stream stream = Application.Context.OpenFileInput(SettingsFileName))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        s = reader.ReadToEnd();
                    }
                }
                catch (Exception e)
                {
                    DraronorEventLogger.Debug(Tag, "no saved settings: " + e.Message);
                }

                if (s != null)
                    GameSerializationData.DeserializeFromStringAndRestoreToGame(s);

                if (AppSettings == null || DraronorSettings == null)
                {
                    AppSettings = new AppSettings();
                    DraronorSettings = new DraronorSettings();
                }
            }
        }

        /// <summary>
        /// Hands CurrentGameData to the registered IAppSettings. A saved game the model cannot read
        /// is dropped, so the next start does not fail on it again.
        /// </summary>
        public static void LoadGameData()
        {
            lock (_lock)
            {
                if (_appSettings == null || AppSettings == null || AppSettings.CurrentGameData == null)
                    return;

                try
                {
                    _appSettings.LoadSettings(AppSettings.CurrentGameData);
                }
                catch (Exception e)
                {
                    DraronorEventLogger.LogAsync(Tag, "saved game dropped: " + e, true);
                    AppSettings.CurrentGameData = new Dictionary<string, object>();
                }
            }
        }
    }
}
