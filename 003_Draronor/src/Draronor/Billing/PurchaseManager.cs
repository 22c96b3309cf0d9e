using System;
using System.Threading;
using System.Threading.Tasks;

namespace Draronor.Billing
{
    /// <summary>
    /// Runs the billing flows on the registered BillingSubsystem, one at a time on a background
    /// worker that waits for each BillingTask to be done.
    /// </summary>
    public class PurchaseManager
    {
        private const string Tag = "PurchaseManager";

        /// <summary>
        /// How often a running task is looked at.
        /// </summary>
        private const int PollIntervalMs = 50;

        /// <summary>
        /// Connecting, checking and consuming give up after this long. A purchase waits for the
        /// player without a limit.
        /// </summary>
        private static readonly TimeSpan StoreTimeout = TimeSpan.FromSeconds(30);

        private static PurchaseManager instance = null;

        private readonly object _lock = new object();
        private BillingSubsystem _billingSubsystem;
        private Task _work = Task.CompletedTask;
        private bool _initializing;

        public static PurchaseManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new PurchaseManager();

                return instance;
            }
        }

        /// <summary>
        /// True once the store connected and its purchases were checked.
        /// </summary>
        public bool Initialized { get; private set; }

        public void RegisterBillingSubsystem(BillingSubsystem billingSubsystem)
        {
            _billingSubsystem = billingSubsystem;
        }

        /// <summary>
        /// Starts connecting unless that is running or done. With no subsystem there is no store,
        /// and nothing happens. After a failure a later call tries again. The returned task ends
        /// with the flow (or at once when nothing was started).
        /// </summary>
        public Task Initialize()
        {
            lock (_lock)
            {
                if (_billingSubsystem == null || Initialized || _initializing)
                    return Task.CompletedTask;

                _initializing = true;
                return Enqueue(RunInitialize);
            }
        }

        /// <summary>
        /// Queues a purchase behind any flow still running. A null product (no store, or the
        /// product was never registered) is ignored. The returned task ends with the flow.
        /// </summary>
        public Task Purchase(Product product)
        {
            if (product == null || _billingSubsystem == null)
            {
                DraronorEventLogger.Debug(Tag, "Purchase ignored: no product or no store");
                return Task.CompletedTask;
            }

            lock (_lock)
            {
                return Enqueue(() => RunPurchase(product));
            }
        }

        /// <summary>
        /// Gives a running flow to the worker after the ones before it. A flow that throws is
        /// logged and the next one still runs.
        /// </summary>
        private Task Enqueue(Action flow)
        {
            return _work = _work.ContinueWith(previous =>
            {
                try
                {
                    flow();
                }
                catch (Exception e)
                {
                    DraronorEventLogger.LogAsync(Tag, "billing flow failed: " + e, true);
                }
            }, TaskScheduler.Default);
        }

        private void RunInitialize()
        {
            try
            {
                BillingTask task = Run(new BillingTask(BillingPhase.Initialize), _billingSubsystem.Inititialize, StoreTimeout);
                if (!task.success)
                {
                    DraronorEventLogger.Debug(Tag, "Initialize failed: " + task.errorMessage);
                    return;
                }

                task = Run(new BillingTask(BillingPhase.CheckUnfulfiled), _billingSubsystem.CheckUnfulfiled, StoreTimeout);
                if (!task.success)
                {
                    // The store could not tell what the player owns, so nothing is granted or
                    // taken back.
                    DraronorEventLogger.Debug(Tag, "CheckUnfulfiled failed: " + task.errorMessage);
                    return;
                }

                if (task.transactionId == BillingTask.RefundDurablePurchaseTransactionId)
                {
                    if (task.product != null && !task.product.IsConsumable())
                    {
                        DraronorEventLogger.Debug(Tag, "no purchase held for " + task.product.Sku);
                        task.product.RemoveDurable();
                    }
                }
                else if (task.product != null)
                {
                    DraronorEventLogger.Debug(Tag, "purchase held for " + task.product.Sku);
                    Grant(task.product);
                }

                Initialized = true;
            }
            finally
            {
                lock (_lock)
                {
                    _initializing = false;
                }
            }
        }

        private void RunPurchase(Product product)
        {
            BillingTask task = Run(new BillingTask(BillingPhase.Purchase, product), _billingSubsystem.Purchase, Timeout.InfiniteTimeSpan);
            if (!task.success)
            {
                DraronorEventLogger.Debug(Tag, "Purchase of " + product.Sku + " not completed: " + task.errorMessage);
                return;
            }

            Grant(task.product ?? product);
        }

        /// <summary>
        /// A durable product is kept; a consumable one is consumed at the store first and then
        /// used up by the product.
        /// </summary>
        private void Grant(Product product)
        {
            if (!product.IsConsumable())
            {
                product.PurchaseDurable();
                return;
            }

            BillingTask task = Run(new BillingTask(BillingPhase.Consume, product), _billingSubsystem.Consume, StoreTimeout);
            if (task.success)
                product.Consume();
            else
                DraronorEventLogger.Debug(Tag, "Consume of " + product.Sku + " not completed: " + task.errorMessage);
        }

        /// <summary>
        /// Hands the task to the subsystem and waits until it is done. A task not done in time
        /// counts as failed.
        /// </summary>
        private static BillingTask Run(BillingTask task, Action<BillingTask> step, TimeSpan timeout)
        {
            step(task);

            DateTime start = DateTime.UtcNow;
            while (!task.done)
            {
                if (timeout != Timeout.InfiniteTimeSpan && DateTime.UtcNow - start > timeout)
                {
                    task.errorMessage = "timed out";
                    task.success = false;
                    return task;
                }
                Thread.Sleep(PollIntervalMs);
            }
            return task;
        }
    }
}
