using System;
using System.IO;
using System.Runtime.CompilerServices;
using Draronor;

namespace WordSearch.Tests.App
{
    // Tests that keep data in the app's data folder or use the app's static managers run one at a
    // time.
    [CollectionDefinition(Name)]
    public class AppDataCollection
    {
        public const string Name = "App data";

        // The stand-in reads its data folder once, on first use; before any test runs it is pointed
        // at a folder of its own under the temp folder, so no test writes into the user's app data.
        [ModuleInitializer]
        internal static void UseTestDataFolder()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ANDROID_APP_DATA_DIR")))
            {
                string dir = Path.Combine(Path.GetTempPath(), "wordsearch-tests-" + Guid.NewGuid().ToString("N"));
                Environment.SetEnvironmentVariable("ANDROID_APP_DATA_DIR", dir);
            }
        }

        public static void DeleteSettingsFile()
        {
            File.Delete(Path.Combine(Android.App.Application.Context.FilesDir.AbsolutePath, AppSettingsManager.SettingsFileName));
        }
    }
}
