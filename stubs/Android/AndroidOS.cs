/*
 * Stands in for Mono.Android's Android.OS: the device build facts (read from the machine the app
 * runs on), the elapsed-realtime clock, the Bundle key-value set, and Looper, which returns at
 * once because nothing is queued here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        N = 24,
        R = 30,
    }

    public static partial class Build
    {
        public static readonly string Device = Environment.MachineName;
        public static readonly string Brand = "generic";
        public static readonly string Display = Environment.OSVersion.VersionString;
        public static readonly string Hardware = RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant();
        public static readonly string Manufacturer = "unknown";
        public static readonly string Model = RuntimeInformation.OSDescription;
        public static readonly string Product = "desktop";

        public static partial class VERSION
        {
            /// <summary>
            /// The API level the stand-in offers (Android 11).
            /// </summary>
            public static readonly BuildVersionCodes SdkInt = BuildVersionCodes.R;
            public static readonly string Sdk = ((int)SdkInt).ToString(CultureInfo.InvariantCulture);
            public static readonly string BaseOs = "";
        }
    }

    public static partial class SystemClock
    {
        /// <summary>
        /// Milliseconds since the machine started.
        /// </summary>
        public static long ElapsedRealtime()
        {
            return Environment.TickCount64;
        }
    }

    public partial class Bundle
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void PutString(string key, string value)
        {
            Values[key] = value;
        }

        public void PutLong(string key, long value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// Null when the key is missing or holds no string.
        /// </summary>
        public string GetString(string key)
        {
            object value;
            return Values.TryGetValue(key, out value) ? value as string : null;
        }

        /// <summary>
        /// Android's form: Bundle[{key=value, ...}].
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder("Bundle[{");
            bool first = true;
            foreach (KeyValuePair<string, object> pair in Values)
            {
                if (!first)
                    text.Append(", ");
                text.Append(pair.Key).Append('=').Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                first = false;
            }
            return text.Append("}]").ToString();
        }
    }

    public partial class Looper : Java.Lang.Object
    {
        /// <summary>
        /// Nothing is queued here, so a thread needs no message loop.
        /// </summary>
        public static void Prepare()
        {
        }

        /// <summary>
        /// Returns at once: no messages are queued, so there is nothing to wait for. On a phone it
        /// blocks the calling thread until the looper quits.
        /// </summary>
        public static void Loop()
        {
        }
    }
}
