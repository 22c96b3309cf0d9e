/*
 * Keeps the player's settings in sync with a cloud save slot through an IGameServices backend.
 * Initialize waits for the backend to finish initializing and offers sign-in once per install. It
 * then loads the cloud bytes in the background and leaves them in a shared load-state object. Each
 * Update call applies those bytes once assets are loaded, which sets Ready, and turns a pending
 * save request into a queued upload. Uploads run one at a time. Every save and load carries an
 * increasing settings id, so older cloud data never overwrites newer local data.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Newtonsoft.Json;

namespace Draronor
{
    /// <summary>
    /// Manages retrieval and saving of game data during game Asynchronously
    /// </summary>
    public class GameServicesHelper
    {
        /// <summary>
        /// Log tag for all debug output from this helper.
        /// </summary>
        private const string Tag = "DraronorGS";

        /// <summary>
        /// Name of a file in app-private storage; a first byte of 1 means the automatic sign-in
        /// prompt has already been shown.
        /// </summary>
        private const string SignInCheckFileName = "google-signin-check";

        /// <summary>
        /// Created on first access to Instance and reused afterwards.
        /// </summary>
        private static GameServicesHelper instance = null;

        private IGameServices _gameServices;

        /// <summary>
        /// Raw readiness flag, guarded by _lock; the Ready getter also requires AssetHelper.Loaded.
        /// </summary>
        private bool _readyUnsafe;

        public static GameServicesHelper Instance
        {
            get
            {
                if (instance == null)
                    instance = new GameServicesHelper();

                return instance;
            }
        }

        private static AppSettings Settings
        {
            get { return AppSettingsManager.AppSettings; }
        }

        /// <summary>
        /// True if ready, false otherwise
        /// </summary>
        public bool Ready
        {
            get
            {
                lock (_lock)
                {
                    return _readyUnsafe && AssetHelper.Loaded;
                }
            }
            set
            {
                lock (_lock)
                {
                    _readyUnsafe = value;
                }
            }
        }

        /// <summary>
        /// Initial count 1, so at most one queued save runs at a time and later saves wait their
        /// turn.
        /// </summary>
        private SemaphoreSlim _semaphore = new SemaphoreSlim(1);

        /// <summary>
        /// Handoff between the background load and Update: the load sets _hasDataLoadFinished and
        /// the bytes, and Update consumes both under _lock.
        /// </summary>
        private class LoadGameState
        {
            public bool _hasDataLoadFinished;
            public bool _hasTriedToDeserialize;
            public byte[] _cachedDataReadyForDeserialization;
        }

        private class SaveGameState
        {
            public bool _saveGameRequested;
        }

        /// <summary>
        /// Guards both state objects and _readyUnsafe. Ready's setter takes it again while
        /// TriggerLoadGameIfRequested holds it, which works because C# locks are reentrant on the
        /// same thread.
        /// </summary>
        private object _lock = new object();
        private LoadGameState _loadGameState = new LoadGameState();
        private SaveGameState _saveGameState = new SaveGameState();

        private GameServicesHelper()
        {
        }

        public void RegisterGameServices(IGameServices gameServices)
        {
            _gameServices = gameServices;
        }

        /// <summary>
        /// async void, so callers cannot await it. Ready is cleared after sign-in handling so it
        /// only becomes true again once the loaded data has been applied in Update (or at once when
        /// no backend is registered).
        /// </summary>
        public async void Initialize()
        {
            Dalmelor.FenleRex.LogPlatform("GameServices lib init, version: " + GetGameServicesLibVersion());
            await InitializeAsync();
            Ready = false;
            await LoadSettingsToCacheAsync();
        }

        public bool SignedIn
        {
            get
            {
                if (_gameServices == null)
                    return false;

                return _gameServices.CurrentState == GameServicesState.SignedIn;
            }
        }

        public string PlayerName
        {
            get
            {
                if (!SignedIn)
                    return "";

                return _gameServices.PlayerName;
            }
        }

        public void SignIn()
        {
            if (_gameServices == null) return;

            // Saves are held back (they need Ready) until the newly signed-in account's cloud data
            // has been loaded and applied.
            Ready = false;

            _gameServices.SignIn();

            InitializeAndLoadToCache();
        }

        public void SignOut()
        {
            if (_gameServices == null) return;

            _gameServices.RevokeAccess();
        }

        public void SaveSettings()
        {
            AppSettingsManager.SaveSettings();
            // Only the local save happens now; the cloud upload is scheduled by a later Update
            // once the player is signed in and Ready.
            _saveGameState._saveGameRequested = true;
        }

        /// <summary>
        /// Deserialization and save scheduling both run on whichever thread calls Update.
        /// </summary>
        public void Update()
        {
            TriggerLoadGameIfRequested();
            TriggerSaveGameIfRequested();
        }

        private void TriggerLoadGameIfRequested()
        {
            lock (_lock)
            {
                // Loaded bytes stay pending until assets are loaded, so nothing is applied before
                // that.
                if (_loadGameState._hasDataLoadFinished && AssetHelper.Loaded)
                {
                    _loadGameState._hasTriedToDeserialize = true;

                    if (_loadGameState._cachedDataReadyForDeserialization != null)
                    {
                        // Malformed cloud data is logged and dropped; Ready still becomes true
                        // below, so the game continues with local settings.
                        try
                        {
                            DeserializeSettings(_loadGameState._cachedDataReadyForDeserialization);
                        }
                        catch (Exception e)
                        {
                            DraronorEventLogger.Debug(Tag, e.ToString());
                        }

                        _loadGameState._cachedDataReadyForDeserialization = null;
                    }
                }

                // Resetting both flags lets a later load, for example after SignIn, run through
                // the same cycle again.
                if (_loadGameState._hasTriedToDeserialize)
                {
                    Ready = true;
                    _loadGameState._hasTriedToDeserialize = false;
                    _loadGameState._hasDataLoadFinished = false;
                }
            }
        }

        private void TriggerSaveGameIfRequested()
        {
            bool saveGameRequested = false;

            lock (_lock)
            {
                saveGameRequested = _saveGameState._saveGameRequested;
            }

            // If any condition fails the request flag stays set, so the save is retried on the
            // next Update.
            if (saveGameRequested
                && _gameServices != null
                && _gameServices.CurrentState == GameServicesState.SignedIn
                && JalviNo.Instance != null
                && Instance != null
                && Instance.Ready)
            {
                CloudSettings cloudSettings = CloudSettings.Prepare();
                // A null result also leaves the flag set for a retry.
                if (cloudSettings == null) return;
                // The local id is bumped before sending: with LastSettingsId 7, this save carries
                // id 8 and LastSettingsId becomes 8, so a later load of id 8 or lower is ignored.
                cloudSettings.Id = ++Settings.LastSettingsId;
                DraronorEventLogger.Debug(Tag, "enqueued " + cloudSettings.Id);

                this.Enqueue(() => SerializeAndSend(cloudSettings));

                lock (_lock)
                {
                    _saveGameState._saveGameRequested = false;
                }
            }
        }

        /// <summary>
        /// Waits for the semaphore so uploads never overlap. The finally block releases it even if
        /// a save throws, so later saves are not blocked.
        /// </summary>
        private async void Enqueue(Func<Task> taskGenerator)
        {
            await _semaphore.WaitAsync();
            try
            {
                await taskGenerator();
            }
            catch (Exception e)
            {
                DraronorEventLogger.Debug(Tag, e.ToString());
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private async Task InitializeAsync()
        {
            if (_gameServices == null)
            {
                Ready = true;
            }
            else
            {
                // Polls every 100 ms until the backend leaves the Initializing state.
                while (_gameServices.CurrentState == GameServicesState.Initializing)
                    await Task.Delay(100);

                // The marker is written before SignIn, so the automatic prompt happens at most
                // once even if sign-in is declined.
                if (_gameServices.CurrentState == GameServicesState.SignedOut && !CheckIfAskedForSignIn())
                {
                    SaveAskedForSignIn();
                    _gameServices.SignIn();
                }
            }
        }


        /// <summary>
        /// With no backend, Ready is set at once and no cloud data is ever applied.
        /// </summary>
        private async Task LoadSettingsToCacheAsync()
        {
            if (_gameServices == null)
            {
                Ready = true;
                return;
            }

            while (_gameServices.CurrentState == GameServicesState.Initializing)
                await Task.Delay(100);

            var cachedData = await _gameServices.LoadAsync();
            lock (_lock)
            {
                // Clears any earlier bytes first, so stale data is never applied. An empty array
                // counts as no data, yet the finished flag is still set so Update can mark Ready.
                _loadGameState._cachedDataReadyForDeserialization = null;
                if (cachedData != null && cachedData.Length > 0)
                    _loadGameState._cachedDataReadyForDeserialization = cachedData;
                _loadGameState._hasDataLoadFinished = true;
            }
        }

        private async void InitializeAndLoadToCache()
        {
            await InitializeAsync();
            await LoadSettingsToCacheAsync();
        }

        private async Task SerializeAndSend(CloudSettings cloudSettings)
        {
            DraronorEventLogger.Debug(Tag, "saving " + cloudSettings.Id);

            CloudSettingsHolder settingsHolder = new CloudSettingsHolder();
            cloudSettings.Pack(settingsHolder);
            string jsonString = JsonConvert.SerializeObject(settingsHolder);
            // ASCII encoding here must match the decoding in DeserializeSettings.
            byte[] data = System.Text.Encoding.ASCII.GetBytes(jsonString);
            await _gameServices.SaveAsync(data);

            DraronorEventLogger.Debug(Tag, "saved " + cloudSettings.Id);
        }

        private void DeserializeSettings(byte[] data)
        {
            CloudSettingsHolder serializableHolder = JsonConvert.DeserializeObject<CloudSettingsHolder>(System.Text.Encoding.ASCII.GetString(data));
            CloudSettings restored = CloudSettings.Unpack(serializableHolder);

            if (restored != null)
            {
                // Example: with LastSettingsId 10, cloud id 9 is skipped; cloud id 12 is applied
                // and LastSettingsId becomes 12.
                if (restored.Id <= Settings.LastSettingsId)
                {
                    DraronorEventLogger.Debug(Tag, "not loaded " + restored.Id);
                    return;
                }

                restored.Load();
                Settings.LastSettingsId = restored.Id;

                DraronorEventLogger.Debug(Tag, "loaded " + restored.Id);
            }
        }

        private bool CheckIfAskedForSignIn()
        {
            try
            {
                // A missing file or read error counts as never asked.
                using (Stream s = Application.Context.OpenFileInput(SignInCheckFileName))
                {
                    return s.ReadByte() == 1;
                }
            }
            catch
            {
                return false;
            }
        }
        private void SaveAskedForSignIn()
        {
            try
            {
                // Write errors are ignored; the prompt will then be offered again on the next
                // launch.
                using (Stream s = Application.Context.OpenFileOutput(SignInCheckFileName, FileCreationMode.Private))
                {
                    s.WriteByte(1);
                }
            }
            catch { }
        }
        private int GetGameServicesLibVersion()
        {
            // Used only in the initialization log line.
            return 2;
        }
    }
}
