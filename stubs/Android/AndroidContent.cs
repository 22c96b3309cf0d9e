/*
 * Stands in for Mono.Android's Android.Content, Android.Content.PM and Android.Content.Res: the
 * Context an app works through (its files, cache folders, shared preferences and assets in the
 * app's data folder and output folder), intents (printed when started), broadcast receivers, and
 * the package facts from AndroidManifest.xml.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public partial class Context
    {
        public virtual Context ApplicationContext
        {
            get { return global::Android.App.Application.Context; }
        }

        public virtual string PackageName
        {
            get { return AppData.PackageName; }
        }

        public virtual PackageManager PackageManager
        {
            get { return PackageManager.Instance; }
        }

        public virtual ContentResolver ContentResolver
        {
            get { return ContentResolver.Instance; }
        }

        public virtual Resources Resources
        {
            get { return new Resources(); }
        }

        public virtual AssetManager Assets
        {
            get { return AssetManager.Instance; }
        }

        /// <summary>
        /// files/ in the app's data folder.
        /// </summary>
        public virtual Java.IO.File FilesDir
        {
            get { return new Java.IO.File(AppData.Dir("files")); }
        }

        /// <summary>
        /// cache/ in the app's data folder.
        /// </summary>
        public virtual Java.IO.File CacheDir
        {
            get { return new Java.IO.File(AppData.Dir("cache")); }
        }

        /// <summary>
        /// external-cache/ in the app's data folder (the phone's shared storage is not kept apart
        /// here).
        /// </summary>
        public virtual Java.IO.File ExternalCacheDir
        {
            get { return new Java.IO.File(AppData.Dir("external-cache")); }
        }

        /// <summary>
        /// Opens a file in FilesDir for reading; a missing file throws FileNotFoundException.
        /// </summary>
        public virtual Stream OpenFileInput(string name)
        {
            return new FileStream(Path.Combine(FilesDir.Path, name), FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// Opens a file in FilesDir for writing: Private replaces its contents, Append adds to
        /// them; a missing file is created either way.
        /// </summary>
        public virtual Stream OpenFileOutput(string name, FileCreationMode mode)
        {
            FileMode fileMode = (mode & FileCreationMode.Append) != 0 ? FileMode.Append : FileMode.Create;
            return new FileStream(Path.Combine(FilesDir.Path, name), fileMode, FileAccess.Write);
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return SharedPreferences.Get(name);
        }

        /// <summary>
        /// No other app runs here to take the intent, so starting one prints it.
        /// </summary>
        public virtual void StartActivity(Intent intent)
        {
            AppData.Print("StartActivity", intent.ToString());
        }
    }

    [Flags]
    public enum FileCreationMode
    {
        Private = 0,
        Append = 0x8000,
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
    }

    public partial class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        ContentResolver()
        {
        }
    }

    public partial class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ExtraEmail = "android.intent.extra.EMAIL";

        readonly Bundle extras = new Bundle();
        string mimeType;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        /// <summary>
        /// An explicit intent for the given component (activity, service or receiver) of this app.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            ComponentType = type;
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public ActivityFlags Flags { get; set; }

        /// <summary>
        /// The class an explicit intent names.
        /// </summary>
        internal Type ComponentType { get; }

        /// <summary>
        /// For an intent that an activity of another app answers with a result: gives the result
        /// data (null for a cancelled result) when the intent is started for a result.
        /// </summary>
        internal Func<Intent> ResultActivity { get; set; }

        internal Bundle Extras
        {
            get { return extras; }
        }

        public Intent SetType(string type)
        {
            mimeType = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            extras.Values[name] = value;
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            extras.Values[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            return extras.GetString(name);
        }

        /// <summary>
        /// As Android matches intents: same action, data, type and component; extras do not count.
        /// </summary>
        internal bool FilterEquals(Intent other)
        {
            return other != null
                && Action == other.Action
                && Equals(Data?.ToString(), other.Data?.ToString())
                && mimeType == other.mimeType
                && ComponentType == other.ComponentType;
        }

        /// <summary>
        /// Android's form, e.g. Intent { act=android.intent.action.VIEW dat=market://... flg=0x10000000 }.
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder("Intent {");
            if (Action != null)
                text.Append(" act=").Append(Action);
            if (Data != null)
                text.Append(" dat=").Append(Data);
            if (mimeType != null)
                text.Append(" typ=").Append(mimeType);
            if (Flags != 0)
                text.Append(" flg=0x").Append(((int)Flags).ToString("x", CultureInfo.InvariantCulture));
            if (ComponentType != null)
                text.Append(" cmp=").Append(ComponentType.FullName);
            if (extras.Values.Count > 0)
            {
                text.Append(" extras={");
                bool first = true;
                foreach (KeyValuePair<string, object> pair in extras.Values)
                {
                    if (!first)
                        text.Append(", ");
                    string[] array = pair.Value as string[];
                    text.Append(pair.Key).Append('=').Append(array != null ? "[" + string.Join(", ", array) + "]" : Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                    first = false;
                }
                text.Append('}');
            }
            return text.Append(" }").ToString();
        }
    }

    public abstract partial class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class BroadcastReceiverAttribute : Attribute
    {
    }

    public partial class DialogClickEventArgs : EventArgs
    {
    }

    public partial interface ISharedPreferences : IJavaObject
    {
        string GetString(string key, string defValue);

        bool GetBoolean(string key, bool defValue);

        ISharedPreferencesEditor Edit();
    }

    public partial interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor Remove(string key);

        bool Commit();

        void Apply();
    }

    /// <summary>
    /// One named set of preferences, kept as shared_prefs/NAME.json in the data folder. Every
    /// caller of a name shares one instance; an editor's changes reach it and the file together
    /// on Commit or Apply.
    /// </summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> byName = new Dictionary<string, SharedPreferences>();

        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        SharedPreferences(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    foreach (JsonProperty property in document.RootElement.EnumerateObject())
                    {
                        if (property.Value.ValueKind == JsonValueKind.String)
                            values[property.Name] = property.Value.GetString();
                        else if (property.Value.ValueKind == JsonValueKind.True || property.Value.ValueKind == JsonValueKind.False)
                            values[property.Name] = property.Value.GetBoolean();
                    }
                }
            }
        }

        public static SharedPreferences Get(string name)
        {
            lock (byName)
            {
                SharedPreferences preferences;
                if (!byName.TryGetValue(name, out preferences))
                {
                    preferences = new SharedPreferences(Path.Combine(AppData.Dir("shared_prefs"), name + ".json"));
                    byName[name] = preferences;
                }
                return preferences;
            }
        }

        public string GetString(string key, string defValue)
        {
            lock (values)
            {
                object value;
                return values.TryGetValue(key, out value) ? (string)value : defValue;
            }
        }

        public bool GetBoolean(string key, bool defValue)
        {
            lock (values)
            {
                object value;
                return values.TryGetValue(key, out value) ? (bool)value : defValue;
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        void Commit(Dictionary<string, object> changes)
        {
            lock (values)
            {
                foreach (KeyValuePair<string, object> change in changes)
                {
                    if (change.Value == Editor.Removed)
                        values.Remove(change.Key);
                    else
                        values[change.Key] = change.Value;
                }
                string temp = path + ".tmp";
                File.WriteAllText(temp, JsonSerializer.Serialize(values));
                File.Move(temp, path, true);
            }
        }

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            public static readonly object Removed = new object();

            readonly SharedPreferences preferences;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();

            public Editor(SharedPreferences preferences)
            {
                this.preferences = preferences;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                changes[key] = value == null ? Removed : value;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor Remove(string key)
            {
                changes[key] = Removed;
                return this;
            }

            public bool Commit()
            {
                preferences.Commit(changes);
                changes.Clear();
                return true;
            }

            public void Apply()
            {
                Commit();
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
    }

    public enum LaunchMode
    {
        SingleTask = 2,
    }

    public enum ScreenOrientation
    {
        FullUser = 13,
    }

    [Flags]
    public enum ConfigChanges
    {
        Locale = 0x0004,
        Keyboard = 0x0010,
        KeyboardHidden = 0x0020,
        Orientation = 0x0080,
        ScreenLayout = 0x0100,
        ScreenSize = 0x0400,
        LayoutDirection = 0x2000,
    }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }

        public int VersionCode { get; internal set; }
    }

    /// <summary>
    /// Knows one installed package: this app.
    /// </summary>
    public partial class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        PackageManager()
        {
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            CheckInstalled(packageName);
            return new PackageInfo
            {
                VersionName = AppData.VersionName,
                VersionCode = AppData.VersionCode,
            };
        }

        /// <summary>
        /// Null: the app was not installed through a store.
        /// </summary>
        public string GetInstallerPackageName(string packageName)
        {
            if (packageName != AppData.PackageName)
                throw new ArgumentException("Unknown package: " + packageName);
            return null;
        }

        /// <summary>
        /// The launcher intent of this app; null for any other package.
        /// </summary>
        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != AppData.PackageName)
                return null;
            return new Intent(Intent.ActionMain);
        }

        static void CheckInstalled(string packageName)
        {
            if (packageName != AppData.PackageName)
                throw new NameNotFoundException(packageName);
        }

        public partial class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name)
                : base(name)
            {
            }
        }
    }
}

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        public Configuration Configuration
        {
            get { return new Configuration(); }
        }
    }

    /// <summary>
    /// The device configuration; its locale is the process culture.
    /// </summary>
    public partial class Configuration : Java.Lang.Object
    {
        internal Configuration()
        {
            Locale = Java.Util.Locale.Default;
            Locales = new Java.Util.LocaleList(Locale);
        }

        public Java.Util.Locale Locale { get; }

        public Java.Util.LocaleList Locales { get; }
    }

    /// <summary>
    /// The app's packaged assets: the app's output folder, where Content/ lies.
    /// </summary>
    public partial class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        AssetManager()
        {
        }

        /// <summary>
        /// Names of the files and folders directly in the asset folder; empty when it is missing.
        /// </summary>
        public string[] List(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, path);
            if (!Directory.Exists(dir))
                return new string[0];
            List<string> names = new List<string>();
            foreach (string entry in Directory.EnumerateFileSystemEntries(dir))
                names.Add(Path.GetFileName(entry));
            names.Sort(StringComparer.Ordinal);
            return names.ToArray();
        }

        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(AppContext.BaseDirectory, fileName));
        }
    }
}
