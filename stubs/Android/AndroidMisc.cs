/*
 * Stands in for the small Mono.Android namespaces the app calls: Android.Util (Log, printed as one
 * tagged line each), Android.Provider (Settings.Secure's device id, kept in the data folder),
 * Android.Net (Uri), Android.Preferences (the default shared preferences), Android.Text (input
 * types) and Android.Graphics (colours); and the namespaces the app imports without using.
 */
using System;
using Android.App;
using Android.Content;

namespace Android.Util
{
    public static partial class Log
    {
        public static int Info(string tag, string msg)
        {
            return Print("I", tag, msg);
        }

        public static int Verbose(string tag, string msg)
        {
            return Print("V", tag, msg);
        }

        /// <summary>
        /// Prints "[Log.X] tag: msg"; gives the length written, as logcat gives the bytes written.
        /// </summary>
        internal static int Print(string priority, string tag, string msg)
        {
            string text = tag + ": " + msg;
            AppData.Print("Log." + priority, text);
            return text.Length;
        }
    }
}

namespace Android.Provider
{
    public static partial class Settings
    {
        public static partial class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The device id is made once and kept in the data folder, so it survives restarts as
            /// on a phone; other settings are unset.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId)
                    return null;
                return AppData.PersistedId(AndroidId, () => Guid.NewGuid().ToString("N").Substring(0, 16));
            }
        }
    }
}

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
        readonly string uriString;

        Uri(string uriString)
        {
            this.uriString = uriString;
        }

        public static Uri Parse(string uriString)
        {
            if (uriString == null)
                throw new ArgumentNullException(nameof(uriString));
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return uriString;
        }
    }
}

namespace Android.Preferences
{
    public static partial class PreferenceManager
    {
        /// <summary>
        /// The preferences named PACKAGE_preferences, as on a phone.
        /// </summary>
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
        }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 0x01,
        TextVariationPassword = 0x80,
    }
}

namespace Android.Text.Style
{
    /// <summary>
    /// Keeps the namespace, which the app imports without using a type from it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Android.Text.Method
{
    /// <summary>
    /// Keeps the namespace, which the app imports without using a type from it.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Android.Graphics
{
    public partial struct Color
    {
        readonly int argb;

        Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Black
        {
            get { return new Color(unchecked((int)0xFF000000)); }
        }

        public static Color Transparent
        {
            get { return new Color(0); }
        }
    }
}
