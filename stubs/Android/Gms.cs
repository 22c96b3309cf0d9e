/*
 * Stands in for Google Play services (Android.Gms.*): availability checks, the API client,
 * Google Sign-In, Play Games players and saved games, the Drive scope and the advertising id.
 * A local player (the user the process runs as) signs in and out; whether they are signed in is
 * kept in the data folder, so a silent sign-in on the next start succeeds as on a phone. Saved
 * games are files under snapshots/ in the data folder. The advertising id is a random id made once
 * and kept there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Runtime;

namespace Android.Gms.Common
{
    public partial class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
        public const int ServiceDisabled = 3;
        public const int ServiceInvalid = 9;
    }

    /// <summary>
    /// Play services are always present here.
    /// </summary>
    public partial class GoogleApiAvailability : Java.Lang.Object
    {
        static readonly GoogleApiAvailability instance = new GoogleApiAvailability();

        GoogleApiAvailability()
        {
        }

        public static GoogleApiAvailability Instance
        {
            get { return instance; }
        }

        public int IsGooglePlayServicesAvailable(Context context)
        {
            return ConnectionResult.Success;
        }

        /// <summary>
        /// The errors a user can mend by installing, updating or enabling Play services.
        /// </summary>
        public bool IsUserResolvableError(int errorCode)
        {
            return errorCode == ConnectionResult.ServiceMissing
                || errorCode == ConnectionResult.ServiceVersionUpdateRequired
                || errorCode == ConnectionResult.ServiceDisabled
                || errorCode == ConnectionResult.ServiceInvalid;
        }

        /// <summary>
        /// Prints the dialog that would offer the fix; true when there is one to offer.
        /// </summary>
        public bool ShowErrorDialogFragment(Activity activity, int errorCode, int requestCode)
        {
            if (!IsUserResolvableError(errorCode))
                return false;
            AppData.Print("PlayServices", "error dialog: " + GetErrorString(errorCode));
            return true;
        }

        public string GetErrorString(int errorCode)
        {
            switch (errorCode)
            {
                case ConnectionResult.Success:
                    return "SUCCESS";
                case ConnectionResult.ServiceMissing:
                    return "SERVICE_MISSING";
                case ConnectionResult.ServiceVersionUpdateRequired:
                    return "SERVICE_VERSION_UPDATE_REQUIRED";
                case ConnectionResult.ServiceDisabled:
                    return "SERVICE_DISABLED";
                case ConnectionResult.ServiceInvalid:
                    return "SERVICE_INVALID";
                default:
                    return "UNKNOWN_ERROR_CODE(" + errorCode + ")";
            }
        }
    }
}

namespace Android.Gms.Common.Apis
{
    public partial class Scope : Java.Lang.Object
    {
        /// <summary>
        /// Internal here, so the app cannot make a scope of its own; the Play services class has a
        /// public constructor taking the scope URI.
        /// </summary>
        internal Scope(string scopeUri)
        {
            ScopeUri = scopeUri;
        }

        internal string ScopeUri { get; }
    }

    public partial class Api : Java.Lang.Object
    {
        internal Api(bool needsSignIn)
        {
            NeedsSignIn = needsSignIn;
        }

        /// <summary>
        /// An API that connects only for a signed-in player (Play Games).
        /// </summary>
        internal bool NeedsSignIn { get; }
    }

    public partial interface IResult : IJavaObject
    {
        Status Status { get; }
    }

    public partial class Status : Java.Lang.Object, IResult
    {
        internal Status(int statusCode)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; }

        public bool IsSuccess
        {
            // Only code 0 counts as success here; Play services treat every code up to 0 as
            // success, negative ones such as SUCCESS_CACHE (-1) included.
            get { return StatusCode == CommonStatusCodes.Success; }
        }

        Status IResult.Status
        {
            get { return this; }
        }
    }

    public partial class CommonStatusCodes : Java.Lang.Object
    {
        public const int Success = 0;
        public const int SignInRequired = 4;

        /// <summary>
        /// Only 0 and 4 have names here; other codes that Play services name, such as 7
        /// (NETWORK_ERROR), give "unknown status code: 7".
        /// </summary>
        public static string GetStatusCodeString(int statusCode)
        {
            switch (statusCode)
            {
                case Success:
                    return "SUCCESS";
                case SignInRequired:
                    return "SIGN_IN_REQUIRED";
                default:
                    return "unknown status code: " + statusCode;
            }
        }
    }

    public partial interface IResultCallback : IJavaObject
    {
        void OnResult(Java.Lang.Object result);
    }

    /// <summary>
    /// A result that is ready at once.
    /// </summary>
    public partial class PendingResult : Java.Lang.Object
    {
        readonly Java.Lang.Object result;

        internal PendingResult(Java.Lang.Object result)
        {
            this.result = result;
        }

        public void SetResultCallback(IResultCallback callback)
        {
            // The callback runs inside this call, before it returns; Play services deliver a
            // result later on the main thread.
            callback.OnResult(result);
        }

        internal Java.Lang.Object Result
        {
            get { return result; }
        }
    }

    public partial class OptionalPendingResult : PendingResult
    {
        internal OptionalPendingResult(Java.Lang.Object result)
            : base(result)
        {
        }

        public bool IsDone
        {
            get { return true; }
        }

        public Java.Lang.Object Get()
        {
            return Result;
        }
    }

    /// <summary>
    /// Connecting succeeds at once. An API that needs a signed-in player counts as connected only
    /// while the local player is signed in.
    /// </summary>
    public partial class GoogleApiClient : Java.Lang.Object
    {
        readonly List<Api> apis;
        readonly Action onConnected;
        bool connected;

        GoogleApiClient(List<Api> apis, Action onConnected)
        {
            this.apis = apis;
            this.onConnected = onConnected;
        }

        public bool IsConnected
        {
            get { return connected; }
        }

        /// <summary>
        /// signInMode is ignored and onConnected runs inside this call; Play services connect in
        /// the background and report through the connection callbacks afterwards.
        /// </summary>
        public void Connect(int signInMode)
        {
            if (connected)
                return;
            connected = true;
            if (onConnected != null)
                onConnected();
        }

        public void Disconnect()
        {
            connected = false;
        }

        public bool HasConnectedApi(Api api)
        {
            return connected && apis.Contains(api) && (!api.NeedsSignIn || LocalPlayer.IsSignedIn);
        }

        public partial interface IOnConnectionFailedListener : IJavaObject
        {
            void OnConnectionFailed(ConnectionResult result);
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly List<Api> apis = new List<Api>();
            readonly List<Scope> scopes = new List<Scope>();
            Action onConnected;
            IOnConnectionFailedListener onConnectionFailed;

            public Builder(Context context)
            {
            }

            public Builder AddConnectionCallbacks(Action onConnected)
            {
                this.onConnected = onConnected;
                return this;
            }

            /// <summary>
            /// Kept, though a connection here never fails.
            /// </summary>
            public Builder AddOnConnectionFailedListener(IOnConnectionFailedListener listener)
            {
                onConnectionFailed = listener;
                return this;
            }

            public Builder AddApi(Api api)
            {
                apis.Add(api);
                return this;
            }

            /// <summary>
            /// The options are dropped; Play services hand them to the API they configure.
            /// </summary>
            public Builder AddApi(Api api, Java.Lang.Object options)
            {
                apis.Add(api);
                return this;
            }

            public Builder AddScope(Scope scope)
            {
                scopes.Add(scope);
                return this;
            }

            /// <summary>
            /// A client with no API at all is built here, where Play services reject a build with
            /// none added; the scopes gathered by AddScope reach no client.
            /// </summary>
            public GoogleApiClient Build()
            {
                return new GoogleApiClient(new List<Api>(apis), onConnected);
            }
        }
    }

    /// <summary>
    /// The local player's sign-in, kept as a file in the data folder.
    /// </summary>
    internal static class LocalPlayer
    {
        static string SignedInFile
        {
            get { return Path.Combine(AppData.Dir("play-games"), "signed-in"); }
        }

        public static bool IsSignedIn
        {
            get { return File.Exists(SignedInFile); }
        }

        public static string DisplayName
        {
            get { return Environment.UserName; }
        }

        public static void SignIn()
        {
            File.WriteAllText(SignedInFile, DisplayName);
            AppData.Print("PlayGames", DisplayName + " signed in");
        }

        public static void SignOut()
        {
            File.Delete(SignedInFile);
            AppData.Print("PlayGames", DisplayName + " signed out");
        }
    }
}

namespace Android.Gms.Auth.Api
{
    public static partial class Auth
    {
        public static readonly global::Android.Gms.Common.Apis.Api GOOGLE_SIGN_IN_API = new global::Android.Gms.Common.Apis.Api(false);

        public static readonly IGoogleSignInApi GoogleSignInApi = new LocalSignInApi();
    }
}

namespace Android.Gms.Auth.Api.SignIn
{
    public partial class GoogleSignInOptions : Java.Lang.Object
    {
        public static readonly GoogleSignInOptions DefaultGamesSignIn = new GoogleSignInOptions(new Scope[0]);

        readonly Scope[] scopes;

        GoogleSignInOptions(Scope[] scopes)
        {
            this.scopes = scopes;
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly List<Scope> scopes;

            public Builder(GoogleSignInOptions options)
            {
                scopes = new List<Scope>(options.scopes);
            }

            public Builder RequestScopes(Scope scope, params Scope[] scopes)
            {
                this.scopes.Add(scope);
                this.scopes.AddRange(scopes);
                return this;
            }

            public GoogleSignInOptions Build()
            {
                return new GoogleSignInOptions(scopes.ToArray());
            }
        }
    }

    public partial class GoogleSignInResult : Java.Lang.Object, IResult
    {
        internal GoogleSignInResult(Status status)
        {
            Status = status;
        }

        public Status Status { get; }

        public bool IsSuccess
        {
            get { return Status.IsSuccess; }
        }
    }

    public partial class GoogleSignInStatusCodes : CommonStatusCodes
    {
        public const int SignInCancelled = 12501;

        public static new string GetStatusCodeString(int statusCode)
        {
            switch (statusCode)
            {
                case SignInCancelled:
                    return "Sign in action cancelled";
                default:
                    return CommonStatusCodes.GetStatusCodeString(statusCode);
            }
        }
    }

    public partial interface IGoogleSignInApi : IJavaObject
    {
        Intent GetSignInIntent(GoogleApiClient client);

        GoogleSignInResult GetSignInResultFromIntent(Intent data);

        PendingResult RevokeAccess(GoogleApiClient client);

        PendingResult SignOut(GoogleApiClient client);

        OptionalPendingResult SilentSignIn(GoogleApiClient client);
    }

    /// <summary>
    /// Sign-in for the local player: the sign-in screen, once started for a result, signs them in
    /// and answers with success.
    /// </summary>
    internal sealed class LocalSignInApi : Java.Lang.Object, IGoogleSignInApi
    {
        const string SignInAction = "com.google.android.gms.auth.GOOGLE_SIGN_IN";
        const string StatusExtra = "googleSignInStatus";

        public Intent GetSignInIntent(GoogleApiClient client)
        {
            Intent intent = new Intent(SignInAction);
            intent.ResultActivity = () =>
            {
                LocalPlayer.SignIn();
                return new Intent().PutExtra(StatusExtra, CommonStatusCodes.Success.ToString());
            };
            return intent;
        }

        /// <summary>
        /// No data means the screen was left without signing in.
        /// </summary>
        public GoogleSignInResult GetSignInResultFromIntent(Intent data)
        {
            string status = data == null ? null : data.GetStringExtra(StatusExtra);
            int code = status == null ? GoogleSignInStatusCodes.SignInCancelled : int.Parse(status);
            return new GoogleSignInResult(new Status(code));
        }

        /// <summary>
        /// Revoking only signs the local player out, the same as SignOut; Play services also
        /// withdraw the access the app was granted.
        /// </summary>
        public PendingResult RevokeAccess(GoogleApiClient client)
        {
            LocalPlayer.SignOut();
            return new PendingResult(new Status(CommonStatusCodes.Success));
        }

        public PendingResult SignOut(GoogleApiClient client)
        {
            LocalPlayer.SignOut();
            return new PendingResult(new Status(CommonStatusCodes.Success));
        }

        /// <summary>
        /// Succeeds only for a player who signed in before and has not signed out.
        /// </summary>
        public OptionalPendingResult SilentSignIn(GoogleApiClient client)
        {
            int code = LocalPlayer.IsSignedIn ? CommonStatusCodes.Success : CommonStatusCodes.SignInRequired;
            return new OptionalPendingResult(new GoogleSignInResult(new Status(code)));
        }
    }
}

namespace Android.Gms.Drive
{
    public static partial class DriveClass
    {
        public static readonly Scope ScopeAppfolder = new Scope("https://www.googleapis.com/auth/drive.appdata");
    }
}

namespace Android.Gms.Games
{
    public static partial class GamesClass
    {
        public static readonly Api API = new Api(true);

        public static readonly Scope ScopeGames = new Scope("https://www.googleapis.com/auth/games");

        public static readonly IPlayers Players = new LocalPlayers();

        public static readonly Snapshot.ISnapshots Snapshots = new Snapshot.LocalSnapshots();
    }

    public partial interface IPlayer : IJavaObject
    {
        string DisplayName { get; }
    }

    public partial interface IPlayers : IJavaObject
    {
        IPlayer GetCurrentPlayer(GoogleApiClient client);
    }

    internal sealed class LocalPlayers : Java.Lang.Object, IPlayers
    {
        /// <summary>
        /// The local player while signed in; null otherwise.
        /// </summary>
        public IPlayer GetCurrentPlayer(GoogleApiClient client)
        {
            return LocalPlayer.IsSignedIn ? new Player(LocalPlayer.DisplayName) : null;
        }

        sealed class Player : Java.Lang.Object, IPlayer
        {
            public Player(string displayName)
            {
                DisplayName = displayName;
            }

            public string DisplayName { get; }
        }
    }
}

namespace Android.Gms.Games.Snapshot
{
    public partial interface ISnapshotContents : IJavaObject
    {
        byte[] ReadFully();

        bool WriteBytes(byte[] content);
    }

    public partial interface ISnapshot : IJavaObject
    {
        ISnapshotContents SnapshotContents { get; }
    }

    public partial interface ISnapshotMetadataChange : IJavaObject
    {
    }

    public partial interface ISnapshotsOpenSnapshotResult : IResult
    {
        ISnapshot Snapshot { get; }
    }

    public partial interface ISnapshotsCommitSnapshotResult : IResult
    {
    }

    public partial interface ISnapshots : IJavaObject
    {
        Task<ISnapshotsOpenSnapshotResult> OpenAsync(GoogleApiClient client, string fileName, bool createIfNotFound);

        Task<ISnapshotsCommitSnapshotResult> CommitAndCloseAsync(GoogleApiClient client, ISnapshot snapshot, ISnapshotMetadataChange metadataChange);

        void DiscardAndClose(GoogleApiClient client, ISnapshot snapshot);
    }

    public partial class SnapshotMetadataChangeBuilder : Java.Lang.Object
    {
        public ISnapshotMetadataChange Build()
        {
            return new MetadataChange();
        }

        sealed class MetadataChange : Java.Lang.Object, ISnapshotMetadataChange
        {
        }
    }

    /// <summary>
    /// Saved games of the signed-in local player, one file each under snapshots/ in the data
    /// folder. Opening reads the file; written contents reach it on commit.
    /// </summary>
    internal sealed class LocalSnapshots : Java.Lang.Object, ISnapshots
    {
        const int SnapshotNotFound = 4000;

        public Task<ISnapshotsOpenSnapshotResult> OpenAsync(GoogleApiClient client, string fileName, bool createIfNotFound)
        {
            // A client that is not connected gets a SIGN_IN_REQUIRED status here, where Play
            // services throw IllegalStateException for a call on a client that is not connected
            // yet.
            if (!client.IsConnected || !LocalPlayer.IsSignedIn)
                return Task.FromResult<ISnapshotsOpenSnapshotResult>(new OpenResult(new Status(CommonStatusCodes.SignInRequired), null));
            string path = Path.Combine(AppData.Dir("snapshots"), fileName);
            if (!File.Exists(path) && !createIfNotFound)
                return Task.FromResult<ISnapshotsOpenSnapshotResult>(new OpenResult(new Status(SnapshotNotFound), null));
            byte[] contents = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            return Task.FromResult<ISnapshotsOpenSnapshotResult>(new OpenResult(new Status(CommonStatusCodes.Success), new Snapshot(path, contents)));
        }

        public Task<ISnapshotsCommitSnapshotResult> CommitAndCloseAsync(GoogleApiClient client, ISnapshot snapshot, ISnapshotMetadataChange metadataChange)
        {
            if (!client.IsConnected || !LocalPlayer.IsSignedIn)
                return Task.FromResult<ISnapshotsCommitSnapshotResult>(new CommitResult(new Status(CommonStatusCodes.SignInRequired)));
            Snapshot local = (Snapshot)snapshot;
            File.WriteAllBytes(local.Path, local.Contents.Bytes);
            return Task.FromResult<ISnapshotsCommitSnapshotResult>(new CommitResult(new Status(CommonStatusCodes.Success)));
        }

        /// <summary>
        /// Nothing is open between calls here, and the file keeps what the last commit wrote.
        /// </summary>
        public void DiscardAndClose(GoogleApiClient client, ISnapshot snapshot)
        {
        }

        sealed class OpenResult : Java.Lang.Object, ISnapshotsOpenSnapshotResult
        {
            public OpenResult(Status status, ISnapshot snapshot)
            {
                Status = status;
                Snapshot = snapshot;
            }

            public Status Status { get; }

            public ISnapshot Snapshot { get; }
        }

        sealed class CommitResult : Java.Lang.Object, ISnapshotsCommitSnapshotResult
        {
            public CommitResult(Status status)
            {
                Status = status;
            }

            public Status Status { get; }
        }

        sealed class Snapshot : Java.Lang.Object, ISnapshot
        {
            public Snapshot(string path, byte[] contents)
            {
                Path = path;
                Contents = new SnapshotContents(contents);
            }

            public string Path { get; }

            public SnapshotContents Contents { get; }

            ISnapshotContents ISnapshot.SnapshotContents
            {
                get { return Contents; }
            }
        }

        sealed class SnapshotContents : Java.Lang.Object, ISnapshotContents
        {
            public SnapshotContents(byte[] bytes)
            {
                Bytes = bytes;
            }

            public byte[] Bytes { get; private set; }

            public byte[] ReadFully()
            {
                return (byte[])Bytes.Clone();
            }

            public bool WriteBytes(byte[] content)
            {
                Bytes = (byte[])content.Clone();
                return true;
            }
        }
    }
}

namespace Android.Gms.Games.Multiplayer
{
    /// <summary>
    /// Keeps the namespace, which the app imports without using a type from it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Android.Gms.Games.Multiplayer.Realtime
{
    /// <summary>
    /// Keeps the namespace, which the app imports without using a type from it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Android.Gms.Ads.Identifier
{
    public partial class AdvertisingIdClient : Java.Lang.Object
    {
        /// <summary>
        /// The device's advertising id: a random id made once and kept in the data folder.
        /// </summary>
        public static Info GetAdvertisingIdInfo(Context context)
        {
            // Works on any thread and gives an id at once, where Play services throw
            // IllegalStateException when this is called on the main thread.
            return new Info(AppData.PersistedId("advertising_id", () => Guid.NewGuid().ToString()));
        }

        public partial class Info : Java.Lang.Object
        {
            /// <summary>
            /// Info holds only the id here; the Play services class also reports whether limited ad
            /// tracking is on.
            /// </summary>
            internal Info(string id)
            {
                Id = id;
            }

            public string Id { get; }
        }
    }
}
