/*
 * Stands in for Android.OS.StrictMode: the thread and VM policies a debug build sets. Nothing is
 * watched here; setting a policy prints it, as the policy's log penalty names it.
 */
using System.Collections.Generic;
using Android.App;

namespace Android.OS
{
    public static partial class StrictMode
    {
        public static void SetThreadPolicy(ThreadPolicy policy)
        {
            AppData.Print("StrictMode", "thread policy " + policy);
        }

        public static void SetVmPolicy(VmPolicy policy)
        {
            AppData.Print("StrictMode", "VM policy " + policy);
        }

        public sealed partial class ThreadPolicy : Java.Lang.Object
        {
            readonly string text;

            ThreadPolicy(string text)
            {
                this.text = text;
            }

            public override string ToString()
            {
                return text;
            }

            public partial class Builder : Java.Lang.Object
            {
                readonly List<string> parts = new List<string>();

                public Builder DetectAll()
                {
                    parts.Add("detect all");
                    return this;
                }

                public Builder PenaltyLog()
                {
                    parts.Add("penalty log");
                    return this;
                }

                public ThreadPolicy Build()
                {
                    return new ThreadPolicy("[" + string.Join(", ", parts) + "]");
                }
            }
        }

        public sealed partial class VmPolicy : Java.Lang.Object
        {
            readonly string text;

            VmPolicy(string text)
            {
                this.text = text;
            }

            public override string ToString()
            {
                return text;
            }

            public partial class Builder : Java.Lang.Object
            {
                readonly List<string> parts = new List<string>();

                public Builder DetectAll()
                {
                    parts.Add("detect all");
                    return this;
                }

                public Builder PenaltyLog()
                {
                    parts.Add("penalty log");
                    return this;
                }

                public VmPolicy Build()
                {
                    return new VmPolicy("[" + string.Join(", ", parts) + "]");
                }
            }
        }
    }
}
