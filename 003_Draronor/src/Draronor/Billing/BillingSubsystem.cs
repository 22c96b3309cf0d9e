using System.Collections.Generic;

namespace Draronor.Billing
{
    /// <summary>
    /// A store connection seen by PurchaseManager. Each step takes a BillingTask and completes it
    /// when the store answers.
    /// </summary>
    public abstract class BillingSubsystem
    {
        private readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();
        private readonly Dictionary<Product, string> _productIds = new Dictionary<Product, string>();

        /// <summary>
        /// Connects to the store and loads the registered products' details.
        /// </summary>
        public abstract void Inititialize(BillingTask billingTask);

        public abstract void Purchase(BillingTask billingTask);

        public abstract void Consume(BillingTask billingTask);

        /// <summary>
        /// Finds a purchase the store holds for a registered product: succeeds with its product and
        /// token, or with RefundDurablePurchaseTransactionId when there is none.
        /// </summary>
        public abstract void CheckUnfulfiled(BillingTask billingTask);

        public abstract void ClearOrConsumeAllPurchases();

        public void RegisterProduct(Product product, string productId)
        {
            _products[productId] = product;
            _productIds[product] = productId;
        }

        public bool ProductExists(string productId)
        {
            return productId != null && _products.ContainsKey(productId);
        }

        /// <summary>
        /// Null when no product is registered under the id.
        /// </summary>
        public Product GetProduct(string productId)
        {
            Product product;
            if (productId != null && _products.TryGetValue(productId, out product))
                return product;
            return null;
        }

        /// <summary>
        /// Null when the product is not registered.
        /// </summary>
        public string GetProductId(Product product)
        {
            string productId;
            if (product != null && _productIds.TryGetValue(product, out productId))
                return productId;
            return null;
        }
    }
}
