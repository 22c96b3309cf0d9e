/*
 * DraronorTask with a second callback that controllers call after they have seen the task finish.
 */
using System;

namespace Draronor.Advertising
{
    /// <summary>
    /// implements a DraronorTask with on close action support
    /// </summary>
    public class ShowAdTask : DraronorTask
    {
        private Action<bool> _onClose;

        public ShowAdTask(Action<bool> onFinish, Action<bool> onClose):base(onFinish)
        {
            _onClose = onClose;
        }


        /// <summary>
        /// action for other classes to call when their show task actually closed
        /// </summary>
        public void Close()
        {
            // Passes Result, which is still false if Close is called before Finish.
            _onClose?.Invoke(Result);
        }
    }
}
