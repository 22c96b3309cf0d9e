/*
 * One-shot boolean result with an optional callback. Only the first Finish call counts and later
 * calls are ignored. The lock makes concurrent Finish calls agree on a single result.
 */
using System;

namespace Draronor.Advertising
{
    /// <summary>
    /// Emplements a task with a result, and ability to call action on complete, using the result parameter
    /// </summary>
    public class DraronorTask
    {
        public bool Result { get; private set; }
        public bool Finished { get; private set; }
        private Action<bool> _onFinish;

        public DraronorTask(Action<bool> onFinish = null)
        {
            _onFinish = onFinish;
        }

        private object finishLock = new object();

        /// <summary>
        /// Finishes the task with a result, calling on finish delate
        /// </summary>
        /// <param name="result">The result of the finished task</param>
        public void Finish(bool result)
        {
            lock (finishLock)
            {
                // A second Finish neither changes Result nor calls the callback again.
                if (Finished) return;
                // The callback runs while the lock is held and before Result and Finished are set,
                // so code polling Finished sees the task done only after the callback has
                // returned.
                _onFinish?.Invoke(result);
                Result = result;
                Finished = true;
            }
        }
    }
}
