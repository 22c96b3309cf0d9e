/*
 * Buffers analytics messages until OnAnalyticsInitialized is called, then runs the whole buffer in
 * order the next time a message is added; marking initialization alone does not flush. The queue
 * and its lock are static and so shared by all instances.
 */
using System.Collections.Generic;

namespace Draronor
{
    public class DraronorAnalyticsMessageEnqueuer
    {
        private bool _wasAnalyticsInitialized = false;

        public void OnAnalyticsInitialized()
        {
            _wasAnalyticsInitialized = true;
        }

        public void AddNewAnalyticsMessageAndTryExecuting(AnalyticsMessageBase newMessage)
        {
            // Null messages are ignored and do not start a flush.
            if (newMessage == null)
                return;

            lock (_lock)
            {
                _enquedMessages.Add(newMessage);
            }

            TryExecutingEnqueuedMessages();
        }

        private void TryExecutingEnqueuedMessages()
        {
            if (_wasAnalyticsInitialized)
            {
                lock (_lock)
                {
                    foreach (AnalyticsMessageBase message in _enquedMessages)
                    {
                        message.Execute();
                    }
                    _enquedMessages.Clear();
                }
            }
            // Runs after every add: once more than 100 messages are waiting, the whole queue is
            // dropped, not just the oldest ones.
            ForceClearMessageQueueIfToManyEnququedMessages();
        }

        private void ForceClearMessageQueueIfToManyEnququedMessages()
        {
            lock (_lock)
            {
                int maxAmountMessages = 100;
                if (_enquedMessages.Count > maxAmountMessages)
                {
                    _enquedMessages.Clear();
                }
            }
        }

        private static object _lock = new object();
        private static List<AnalyticsMessageBase> _enquedMessages = new List<AnalyticsMessageBase>();

        public abstract class AnalyticsMessageBase
        {
            public abstract void Execute();
        }
    }
}
