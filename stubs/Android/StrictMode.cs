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

        /// <summary>
        /// What a policy's builder asked for, as "[detect all, penalty log]".
        /// </summary>
        public abstract partial class Policy : Java.Lang.Object
        {
            readonly string text;

            internal Policy(IEnumerable<string> parts)
            {
                text = "[" + string.Join(", ", parts) + "]";
            }

            public override string ToString()
            {
                return text;
            }
        }

        public abstract partial class PolicyBuilder<TBuilder> : Java.Lang.Object where TBuilder : PolicyBuilder<TBuilder>
        {
            internal readonly List<string> Parts = new List<string>();

            public TBuilder DetectAll()
            {
                // Calling DetectAll twice lists "detect all" twice in this stub, whereas Android's
                // builder sets flag bits, so repeating a call there changes nothing.
                Parts.Add("detect all");
                return (TBuilder)this;
            }

            public TBuilder PenaltyLog()
            {
                Parts.Add("penalty log");
                return (TBuilder)this;
            }
        }

        public sealed partial class ThreadPolicy : Policy
        {
            ThreadPolicy(IEnumerable<string> parts) : base(parts)
            {
            }

            public partial class Builder : PolicyBuilder<Builder>
            {
                public ThreadPolicy Build()
                {
                    return new ThreadPolicy(Parts);
                }
            }
        }

        public sealed partial class VmPolicy : Policy
        {
            VmPolicy(IEnumerable<string> parts) : base(parts)
            {
            }

            public partial class Builder : PolicyBuilder<Builder>
            {
                public VmPolicy Build()
                {
                    return new VmPolicy(Parts);
                }
            }
        }
    }
}
