/*
 * A repeating timer driven by game time: Update adds the frame's elapsed time, and IsTriggered
 * reports each full interval once, taking it off the elapsed time. So a 1000 ms timer that is
 * never Reset fires at 1 s, 2 s, 3 s, ... of updates, and GetClampPercent tells how far the
 * current interval has run.
 */
using System;
using Microsoft.Xna.Framework;

namespace WordSearch.Helpers.MonoStrap.Helpers
{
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
        /// True once for each full interval: with 1000 ms and 2500 ms elapsed it answers true,
        /// true, then false until another 500 ms have passed.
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
        /// The part of the current interval that has run, from 0 to 1: 250 ms of 1000 ms gives
        /// 0.25, and anything past a full interval gives 1. A zero interval counts as complete.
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
