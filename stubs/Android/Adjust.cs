/*
 * Stands in for the Adjust attribution SDK (Com.Adjust.Sdk): nothing is sent; the start of
 * tracking and each session pause and resume print one line.
 */
using Android.App;
using Android.Content;

namespace Com.Adjust.Sdk
{
    public partial class AdjustConfig : Java.Lang.Object
    {
        public const string EnvironmentProduction = "production";

        public AdjustConfig(Context context, string appToken, string environment)
        {
            Environment = environment;
        }

        internal string Environment { get; }
    }

    public static partial class Adjust
    {
        public static void OnCreate(AdjustConfig config)
        {
            AppData.Print("Adjust", "tracking started (" + config.Environment + ")");
        }

        public static void OnResume()
        {
            AppData.Print("Adjust", "session resumed");
        }

        public static void OnPause()
        {
            AppData.Print("Adjust", "session paused");
        }
    }
}
