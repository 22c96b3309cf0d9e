using System;
using Microsoft.Xna.Framework;

namespace WordSearch.Helpers.MonoStrap.Helpers
{
    /// <summary>
    /// A repeating timer driven by game time: IsTriggered reports each full interval once.
    /// </summary>
    public class TimerHelper
    {
        private readonly TimeSpan interval;
        private TimeSpan elapsed;

        public TimerHelper(int milliseconds)
        {
            interval = TimeSpan.FromMilliseconds(milliseconds);
            elapsed = TimeSpan.Zero;
        }

        /// <summary>
        /// Starts the current interval over.
        /// </summary>
        public void Reset()
        {
            elapsed = TimeSpan.Zero;
        }

        public void Update(GameTime gameTime)
        {
            elapsed += gameTime.ElapsedGameTime;
        }

        /// <summary>
        /// True once for each full interval that has run.
        /// </summary>
        public bool IsTriggered()
        {
            if (elapsed >= interval)
            {
                elapsed -= interval;
                return true;
            }

            return false;
        }

        /// <summary>
        /// The part of the current interval that has run, from 0 to 1. A zero interval counts as
        /// complete.
        /// </summary>
        public float GetClampPercent()
        {
            if (interval <= TimeSpan.Zero)
            {
                return 1f;
            }

            return MathHelper.Clamp((float)(elapsed.TotalMilliseconds / interval.TotalMilliseconds), 0f, 1f);
        }
    }
}
