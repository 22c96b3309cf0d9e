/*
 * Connects the activity to Google Play Games and Google Sign-In and keeps one save blob as a Play
 * Games snapshot. OnStart connects the client, and OnConnected then tries a silent sign-in. SignIn
 * shows the account picker, and its result arrives only when the activity passes it on to
 * OnActivityResult. CurrentState becomes Working as each operation starts and settles to SignedIn
 * or SignedOut in the result handlers and nested callbacks, which all update this instance.
 * LoadAsync, SaveAsync and ClearAsync do nothing, or return null, unless the client is connected,
 * so they belong after OnStart.
 */
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Drive;
using Android.Gms.Games;
using Android.Gms.Games.Multiplayer;
using Android.Gms.Games.Multiplayer.Realtime;
using Android.Gms.Games.Snapshot;
using Android.Runtime;
using Java.Interop;
using Java.Util;
using System;
using System.Threading.Tasks;
using Debug = System.Diagnostics.Debug;

namespace Draronor
{
    public class BaseAndroidGameServices : IGameServices
    {

        /// <summary>
        /// Marks the sign-in activity so OnActivityResult can tell its result apart from other
        /// activity results.
        /// </summary>
        private const int RequestCodeSignIn = 9001;

        /// <summary>
        /// Name of the single snapshot that load, save and clear all open.
        /// </summary>
        private const string SaveFileName = "settings";

        private Activity _activity;
        private GoogleApiClient _googleApiClient;

        /// <summary>
        /// Stays Working from construction until a connection, sign-in or failure handler settles
        /// it, so Working means still pending rather than failed.
        /// </summary>
        public GameServicesState CurrentState { get; private set; }

        public string PlayerName { get; private set; }

        public BaseAndroidGameServices(Activity activity)
        {
            CurrentState = GameServicesState.Working;

            _activity = activity;

            // Adds the Drive app-folder scope to the default games sign-in options; the same
            // options are registered with the sign-in API on the client below.
            var gsOptions = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultGamesSignIn)
               .RequestScopes(DriveClass.ScopeAppfolder)
               .Build();

            // Connection success goes to OnConnected and failure to a listener holding this
            // instance; building the client does not connect it, which waits for OnStart.
            _googleApiClient = new GoogleApiClient.Builder(_activity)
               .AddConnectionCallbacks(OnConnected)
               .AddOnConnectionFailedListener(new ConnectionFailedListener { gameServices = this })
               .AddApi(GamesClass.API).AddScope(GamesClass.ScopeGames)
               .AddApi(Auth.GOOGLE_SIGN_IN_API, gsOptions)
               .Build();
        }

        public void SignIn()
        {
            CurrentState = GameServicesState.Working;

            // The result comes back through the activity rather than a callback here, so unless
            // the activity passes it to OnActivityResult the state stays Working.
            var intent = Auth.GoogleSignInApi.GetSignInIntent(_googleApiClient);
            _activity.StartActivityForResult(intent, RequestCodeSignIn);
        }

        public void SignOut()
        {
            CurrentState = GameServicesState.Working;

            // The callback sets SignedOut for any sign-out result, whether it succeeded or not.
            Auth.GoogleSignInApi.SignOut(_googleApiClient)
               .SetResultCallback(new SignOutResultCallback { gameServices = this });
        }

        public void RevokeAccess()
        {
            CurrentState = GameServicesState.Working;

            // Uses the sign-out callback, so a finished revoke also ends in SignedOut.
            Auth.GoogleSignInApi.RevokeAccess(_googleApiClient)
               .SetResultCallback(new SignOutResultCallback { gameServices = this });
        }

        public async Task<byte[]> LoadAsync()
        {
            if (!IsConnected())
            {
                return null;
            }

            // If reading the snapshot takes longer than 15000 ms the method returns null; the read
            // is not cancelled, and its later result is discarded.
            var timeoutMs = 15000;
            var loadTask = LoadSnapshotContentsAsync();

            if (await Task.WhenAny(loadTask, Task.Delay(timeoutMs)) == loadTask)
            {
                // The task has finished by this point, so Result does not block; if the read
                // threw, its exception is rethrown wrapped in an AggregateException.
                return loadTask.Result;
            }

            return null;
        }

        private async Task<byte[]> LoadSnapshotContentsAsync()
        {
            // The final true lets Play Games create the snapshot if it does not exist yet.
            var snapshot = await GamesClass.Snapshots.OpenAsync(_googleApiClient, SaveFileName, true);
            // Any missing link in the result gives null, the same value as when the client is not
            // connected or the read times out.
            if (snapshot != null && snapshot.Snapshot != null && snapshot.Snapshot.SnapshotContents != null)
            {
                try
                {
                    return snapshot.Snapshot.SnapshotContents.ReadFully();
                }
                finally
                {
                    GamesClass.Snapshots.DiscardAndClose(_googleApiClient, snapshot.Snapshot);
                }
            }
            else
            {
                return null;
            }
        }

        public async Task SaveAsync(byte[] data)
        {
            if (!IsConnected())
            {
                return;
            }

            if (GamesClass.Snapshots != null)
            {
                var snapshot = await GamesClass.Snapshots.OpenAsync(_googleApiClient, SaveFileName, true);
                // A failed or conflicting open throws, so the caller does not take it as stored.
                if (snapshot != null && !snapshot.Status.IsSuccess)
                    throw new Exception("Opening the snapshot failed: " + CommonStatusCodes.GetStatusCodeString(snapshot.Status.StatusCode));
                if (snapshot != null && snapshot.Snapshot != null)
                {
                    // The connection is checked again because it may have dropped while the
                    // snapshot was opening.
                    if (IsConnected())
                    {
                        // Replaces the whole contents with data, then commits with no metadata
                        // changes.
                        snapshot.Snapshot.SnapshotContents.WriteBytes(data);
                        await GamesClass.Snapshots.CommitAndCloseAsync(_googleApiClient, snapshot.Snapshot,
                                new SnapshotMetadataChangeBuilder().Build());
                    }
                }
            }
        }

        public async Task ClearAsync()
        {
            if (!IsConnected())
            {
                return;
            }

            if (GamesClass.Snapshots != null)
            {
                var snapshot = await GamesClass.Snapshots.OpenAsync(_googleApiClient, SaveFileName, true);
                // A failed or conflicting open throws, so the caller does not take it as stored.
                if (snapshot != null && !snapshot.Status.IsSuccess)
                    throw new Exception("Opening the snapshot failed: " + CommonStatusCodes.GetStatusCodeString(snapshot.Status.StatusCode));
                if (snapshot != null && snapshot.Snapshot != null)
                {
                    if (IsConnected())
                    {
                        // Clearing writes zero bytes and commits, so the snapshot stays in place
                        // with empty contents.
                        snapshot.Snapshot.SnapshotContents.WriteBytes(new byte[0]);
                        await GamesClass.Snapshots.CommitAndCloseAsync(_googleApiClient, snapshot.Snapshot,
                                new SnapshotMetadataChangeBuilder().Build());
                    }
                }
            }
        }

        public void OnStart()
        {
            CurrentState = GameServicesState.Working;

            _googleApiClient.Connect(2);
        }

        public void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Results with any other request code are ignored.
            if (requestCode == RequestCodeSignIn)
            {
                CurrentState = GameServicesState.Working;

                GoogleSignInResult result = Auth.GoogleSignInApi.GetSignInResultFromIntent(data);
                HandleSignInResult(result);
            }
        }

        public void OnStop()
        {
            // The state becomes SignedOut before the client disconnects; a later OnStart
            // reconnects and tries a silent sign-in again.
            CurrentState = GameServicesState.SignedOut;

            _googleApiClient.Disconnect();
        }

        private void OnConnected()
        {
            CurrentState = GameServicesState.Working;

            // Silent sign-in may already have a result, which is handled at once; otherwise the
            // callback handles it when it arrives.
            var pendingResult = Auth.GoogleSignInApi.SilentSignIn(_googleApiClient);

            if (pendingResult.IsDone)
            {
                var signInResult = pendingResult.Get() as GoogleSignInResult;
                HandleSignInResult(signInResult);
            }
            else
            {
                pendingResult.SetResultCallback(new SignInResultCallback { gameServices = this });
            }
        }

        private bool IsConnected()
        {
            return _googleApiClient != null && _googleApiClient.IsConnected;
        }

        private void HandleSignInResult(GoogleSignInResult result)
        {
            // A missing result or status leaves CurrentState as it is, which after OnConnected or
            // SignIn means it stays Working.
            if (result == null || result.Status == null)
            {
                return;
            }

            var message = GoogleSignInStatusCodes.GetStatusCodeString(result.Status.StatusCode);
            if (result.IsSuccess)
            {
                // Sign-in can succeed while the Games API is not connected; that counts as
                // SignedOut. PlayerName is never cleared here, so it keeps the last signed-in
                // name.
                if (_googleApiClient.HasConnectedApi(GamesClass.API))
                {
                    PlayerName = GamesClass.Players.GetCurrentPlayer(_googleApiClient).DisplayName;
                    CurrentState = GameServicesState.SignedIn;
                }
                else
                {
                    CurrentState = GameServicesState.SignedOut;
                }
            }
            else
            {
                CurrentState = GameServicesState.SignedOut;
            }
        }

        /// <summary>
        /// Any connection failure sets SignedOut. Like the two callbacks below, it derives from
        /// Java.Lang.Object so the Java API can hold it, and keeps a reference to the instance
        /// whose state it updates.
        /// </summary>
        private class ConnectionFailedListener : Java.Lang.Object, GoogleApiClient.IOnConnectionFailedListener
        {
            public BaseAndroidGameServices gameServices;

            public void OnConnectionFailed(ConnectionResult result)
            {
                gameServices.CurrentState = GameServicesState.SignedOut;
            }
        }

        private class SignInResultCallback : Java.Lang.Object, IResultCallback
        {
            public BaseAndroidGameServices gameServices;

            public void OnResult(Java.Lang.Object result)
            {
                var signInResult = result as GoogleSignInResult;
                gameServices.HandleSignInResult(signInResult);
            }
        }

        private class SignOutResultCallback : Java.Lang.Object, IResultCallback
        {
            public BaseAndroidGameServices gameServices;

            public void OnResult(Java.Lang.Object result)
            {
                gameServices.CurrentState = GameServicesState.SignedOut;
            }
        }
    }
}
