/*
 * Contracts the shared game code uses to reach the Android host: settings moved through a
 * name-to-value dictionary, activity lifecycle and result callbacks, game-services sign-in with
 * cloud load, save and clear of a byte array, instance-state saving, and a platform helper for
 * resources, textures, streams, UI-thread dispatch, input dialogs, instructions, version text,
 * store pages and links.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor
{
    public interface IAppSettings
    {
        void SaveSettings(Dictionary<string, object> dict);
        void LoadSettings(Dictionary<string, object> dict);
    }

    public interface ILifecycleListener
    {
        void OnResume();
        void OnPause();
        void OnDestroy();
    }

    /// <summary>
    /// Adds start, stop, activity-result and new-intent callbacks to the pause, resume and destroy
    /// ones.
    /// </summary>
    public interface IFullLifecycleListener : ILifecycleListener
    {
        void OnStart();
        void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data);
        void OnStop();
        void OnNewIntent(Intent intent);
    }

    public interface IGameServices
    {
        GameServicesState CurrentState { get; }
        string PlayerName { get; }
        void SignIn();
        void SignOut();
        void RevokeAccess();
        Task<byte[]> LoadAsync();
        Task SaveAsync(byte[] data);
        Task ClearAsync();
    }

    public interface ISaveInstanceStateListener
    {
        void OnSaveInstanceState(Bundle outState);
    }

    public interface PlatformHelper
    {
        void Initialize(JalviNo game);
        void LoadPlatformSpecificAssetsAsync(Action hasFinishedLoading_CalledFromUiThread);
        void LoadPlatformSpecificAssets();
        string GetResourceString(string id);
        Texture2D LoadTexture(string key);
        Stream OpenResolvedResourceStream(string originalPath);
        /// <summary>
        /// Runs the given action on the UI thread; the callback parameters of
        /// LoadPlatformSpecificAssetsAsync and InstructionsVisible name the thread they are invoked
        /// on.
        /// </summary>
        void DispatchOnUIThread(Action uiJob);
        InputDialog CreateInputDialog();
        void InstructionsVisible(Action<bool> areInstructionsVisible_CalledFromGameThread);
        void ShowInstructions(double marginLeft, double marginTop, double marginRight, double marginBottom);
        void HideInstructions();
        string GetVersionString();
        string GetVersion();
        void LaunchUri(string uri);
        void ShowInStore();
        void Review();
        string RootDirectory();
        bool CheckIfAppIsInstalledAndroid(string packageName);
    }
}
