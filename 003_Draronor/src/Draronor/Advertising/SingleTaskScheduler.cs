/*
 * Runs one delayed action, counted down by the elapsed game time passed to Update, so time only
 * advances while the owner keeps calling Update.
 */
using Microsoft.Xna.Framework;
using System;

namespace Draronor.Advertising
{
    // Helper class that makes it possible to call an action after a specified waiting time using a pause menu style Update(gameTime) function 
    public class SingleTaskScheduler
    {
        float _timeUntilTriggerInSeconds = 0;
        Action _task = null;

        public void ScheduleSingleShotTask(Action task, float waitTimeInSeconds)
        {
            // Scheduling replaces any pending task and restarts the countdown. Example: scheduled
            // with 2 seconds and updated every 0.5 seconds, the task runs on the fourth Update.
            _timeUntilTriggerInSeconds = waitTimeInSeconds;
            _task = task;
        }

        public void Update(GameTime gameTime)
        {
            _timeUntilTriggerInSeconds -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (_task != null)
            {
                if (_timeUntilTriggerInSeconds <= 0)
                {
                    if (_task != null)
                    {
                        _task();
                        _task = null;
                    }
                }
            }
        }
    }
}
