/*
 * Stands in for the device side of Android that the stand-ins share: the app's private data
 * folder (ANDROID_APP_DATA_DIR, by default $HOME/.local/share/<package name>), the package facts a
 * phone reads from the installed AndroidManifest.xml, ids a phone keeps for the app, and the one
 * tagged line per event that a run prints instead of showing it on a screen.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace Android.App
{
    internal static class AppData
    {
        const string DefaultPackageName = "com.draronor.simplewordsearch";
        const string DefaultVersionName = "1.0";
        const int DefaultVersionCode = 1;
        const string AndroidXmlns = "http://schemas.android.com/apk/res/android";

        static readonly object sync = new object();
        static bool manifestRead;
        static string packageName;
        static string versionName;
        static int versionCode;
        static string dataDir;

        public static string PackageName
        {
            get
            {
                ReadManifest();
                return packageName;
            }
        }

        public static string VersionName
        {
            get
            {
                ReadManifest();
                return versionName;
            }
        }

        public static int VersionCode
        {
            get
            {
                ReadManifest();
                return versionCode;
            }
        }

        /// <summary>
        /// The app's private folder; created on first use.
        /// </summary>
        public static string DataDir
        {
            get
            {
                lock (sync)
                {
                    if (dataDir == null)
                    {
                        string dir = Environment.GetEnvironmentVariable("ANDROID_APP_DATA_DIR");
                        if (string.IsNullOrEmpty(dir))
                        {
                            string home = Environment.GetEnvironmentVariable("HOME");
                            if (string.IsNullOrEmpty(home))
                                home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                            dir = Path.Combine(home, ".local", "share", PackageName);
                        }
                        Directory.CreateDirectory(dir);
                        dataDir = dir;
                    }
                    return dataDir;
                }
            }
        }

        /// <summary>
        /// A subfolder of the data folder, created if missing.
        /// </summary>
        public static string Dir(string name)
        {
            string dir = Path.Combine(DataDir, name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Reads an id kept in the data folder, making and storing a new one the first time, so it
        /// stays the same across runs as it does on a phone.
        /// </summary>
        public static string PersistedId(string fileName, Func<string> makeId)
        {
            lock (sync)
            {
                string path = Path.Combine(Dir("ids"), fileName);
                if (File.Exists(path))
                {
                    string id = File.ReadAllText(path).Trim();
                    if (id.Length > 0)
                        return id;
                }
                string newId = makeId();
                File.WriteAllText(path, newId);
                return newId;
            }
        }

        /// <summary>
        /// One line to stdout, tagged, e.g. "[Toast] text".
        /// </summary>
        public static void Print(string tag, string text)
        {
            Console.WriteLine("[" + tag + "] " + text);
        }

        static void ReadManifest()
        {
            lock (sync)
            {
                if (manifestRead)
                    return;
                packageName = DefaultPackageName;
                versionName = DefaultVersionName;
                versionCode = DefaultVersionCode;
                string path = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
                if (File.Exists(path))
                {
                    XElement manifest = XDocument.Load(path).Root;
                    string package = (string)manifest.Attribute("package");
                    string name = (string)manifest.Attribute(XName.Get("versionName", AndroidXmlns));
                    string code = (string)manifest.Attribute(XName.Get("versionCode", AndroidXmlns));
                    if (!string.IsNullOrEmpty(package))
                        packageName = package;
                    if (!string.IsNullOrEmpty(name))
                        versionName = name;
                    int parsedCode;
                    if (int.TryParse(code, out parsedCode))
                        versionCode = parsedCode;
                }
                manifestRead = true;
            }
        }
    }
}
