namespace Draronor.Billing
{
    /// <summary>
    /// Something the player can buy. The store fills Name, Description and Price and marks it
    /// Available once it knows the product.
    /// </summary>
    public abstract class Product
    {
        public enum Type
        {
            /// <summary>
            /// Bought once and kept, such as removing ads.
            /// </summary>
            Durable,
            /// <summary>
            /// Used up after purchase and can be bought again.
            /// </summary>
            Consumable
        }

        public string Sku { get; private set; }

        public Type ProductType { get; private set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Price { get; set; }

        /// <summary>
        /// True once the store has listed the product, so it can be offered.
        /// </summary>
        public bool Available { get; set; }

        protected Product(string sku, Type type)
        {
            Sku = sku;
            ProductType = type;
        }

        public virtual bool IsConsumable()
        {
            return ProductType == Type.Consumable;
        }

        public abstract void Consume();

        public abstract void PurchaseDurable();

        public abstract void RemoveDurable();
    }
}
