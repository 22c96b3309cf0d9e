/*
 * A DraronorTask with a 60-second budget: each Update subtracts the frame's elapsed time and finishes
 * with false once the budget goes below zero. Because Finish ignores repeat calls, a load that
 * already completed keeps its result.
 */
using Microsoft.Xna.Framework;
using System;

namespace Draronor.Advertising
{
    /// <summary>
    /// Task class for handling loading task timeout functionality.
    /// Load task will timeout after the timeout time, and will mark it self as finished with result false, unless updated.
    /// </summary>
    public class LoadAdTask : DraronorTask
    {
        private TimeSpan _timeToLive = TimeSpan.FromSeconds(60);

        public LoadAdTask() : base()
        {

        }

        /// <summary>
        /// Decrements the time to live, and finishes with result false if zero.
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // Time passes only while Update is called. A remaining value of exactly zero does not
            // trigger the timeout; it has to go negative. At 60 fps that takes a little over 3600
            // updates.
            _timeToLive -= gameTime.ElapsedGameTime;
            if (_timeToLive < TimeSpan.Zero)
            {
                Finish(false);
            }
        }
    }
}
