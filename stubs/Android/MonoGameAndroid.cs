/*
 * Stands in for the two members of MonoGame's Android build that the desktop build lacks: the
 * AndroidGameActivity base of a game's activity, and the static Game.Activity that names it
 * (a C# 14 extension property on Microsoft.Xna.Framework.Game).
 */
using Android.OS;

namespace Microsoft.Xna.Framework
{
    public partial class AndroidGameActivity : Android.App.Activity
    {
        /// <summary>
        /// Makes this activity the game's activity, as MonoGame does on Android.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            Game.Activity = this;
            base.OnCreate(savedInstanceState);
        }
    }

    public static partial class AndroidGameExtensions
    {
        static AndroidGameActivity activity;

        extension(Game)
        {
            public static AndroidGameActivity Activity
            {
                get { return activity; }
                set { activity = value; }
            }
        }
    }
}
