namespace Draronor.Billing
{
    /// <summary>
    /// One step of a billing flow handed to a BillingSubsystem, which fills in the result (often on
    /// another thread) and sets done last.
    /// </summary>
    public class BillingTask
    {
        /// <summary>
        /// transactionId of a successful CheckUnfulfiled that found no active purchase of a durable
        /// product: the product's purchase is to be taken back.
        /// </summary>
        public const string RefundDurablePurchaseTransactionId = "refund-durable-purchase";

        public Product product;
        public BillingPhase phase;
        public volatile bool success;
        public volatile bool done;
        public string transactionId;
        public string errorMessage;

        public BillingTask(BillingPhase phase, Product product = null)
        {
            this.phase = phase;
            this.product = product;
        }
    }
}
