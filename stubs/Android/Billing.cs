/*
 * Stands in for Google Play Billing (Android.BillingClient.Api). The client talks to a store, an
 * IPlayStore. The one it uses unless code sets BillingClient.Store is UnpaidPlayStore: nothing has
 * been bought, product details come back for the products asked about, and a purchase flow ends
 * cancelled by the user. No setting or environment variable changes that; only code (a test) can
 * put another store in place. Answers reach the listeners at once, on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace Android.BillingClient.Api
{
    public enum BillingResponseCode
    {
        ServiceDisconnected = -1,
        Ok = 0,
        UserCancelled = 1,
        ItemNotOwned = 8,
    }

    public enum PurchaseState
    {
        Purchased = 1,
        Pending = 2,
    }

    /// <summary>
    /// The store behind the billing client: what it sells, what the user owns, and how a purchase
    /// flow ends.
    /// </summary>
    public interface IPlayStore
    {
        /// <summary>
        /// Details of the asked products the store sells.
        /// </summary>
        IList<SkuDetails> QuerySkuDetails(string skuType, IList<string> skus);

        /// <summary>
        /// The user's purchases that are still owned.
        /// </summary>
        IList<Purchase> QueryPurchases(string skuType);

        /// <summary>
        /// The end of a purchase flow for the product: the response code, and the purchases made
        /// (null unless Ok).
        /// </summary>
        BillingResponseCode Buy(SkuDetails skuDetails, out IList<Purchase> purchases);

        BillingResponseCode Acknowledge(string purchaseToken);

        BillingResponseCode Consume(string purchaseToken);
    }

    /// <summary>
    /// The store as it answers a user who has paid for nothing.
    /// </summary>
    public sealed class UnpaidPlayStore : IPlayStore
    {
        /// <summary>
        /// Each asked product, named by its id.
        /// </summary>
        public IList<SkuDetails> QuerySkuDetails(string skuType, IList<string> skus)
        {
            List<SkuDetails> details = new List<SkuDetails>();
            foreach (string sku in skus)
            {
                string json = JsonSerializer.Serialize(new Dictionary<string, string>
                {
                    { "productId", sku },
                    { "type", skuType },
                    { "title", sku },
                    { "description", "" },
                    { "price", "" },
                });
                details.Add(new SkuDetails(json));
            }
            return details;
        }

        public IList<Purchase> QueryPurchases(string skuType)
        {
            return new List<Purchase>();
        }

        /// <summary>
        /// The user leaves the flow without paying.
        /// </summary>
        public BillingResponseCode Buy(SkuDetails skuDetails, out IList<Purchase> purchases)
        {
            purchases = null;
            return BillingResponseCode.UserCancelled;
        }

        public BillingResponseCode Acknowledge(string purchaseToken)
        {
            return BillingResponseCode.ItemNotOwned;
        }

        public BillingResponseCode Consume(string purchaseToken)
        {
            return BillingResponseCode.ItemNotOwned;
        }
    }

    public partial class BillingResult : Java.Lang.Object
    {
        internal BillingResult(BillingResponseCode responseCode)
        {
            ResponseCode = responseCode;
        }

        public BillingResponseCode ResponseCode { get; }
    }

    /// <summary>
    /// A product as the store describes it, from the store's JSON.
    /// </summary>
    public partial class SkuDetails : Java.Lang.Object
    {
        public SkuDetails(string jsonSkuDetails)
        {
            using (JsonDocument document = JsonDocument.Parse(jsonSkuDetails))
            {
                JsonElement root = document.RootElement;
                Sku = Read(root, "productId");
                Title = Read(root, "title");
                Description = Read(root, "description");
                Price = Read(root, "price");
            }
        }

        public string Sku { get; }

        public string Title { get; }

        public string Description { get; }

        public string Price { get; }

        internal static string Read(JsonElement root, string name)
        {
            JsonElement value;
            return root.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : "";
        }
    }

    /// <summary>
    /// A purchase as the store records it, from the store's JSON (productId, purchaseToken,
    /// purchaseState: 0 purchased, 4 pending) and its signature.
    /// </summary>
    public partial class Purchase : Java.Lang.Object
    {
        public Purchase(string jsonPurchaseInfo, string signature)
        {
            OriginalJson = jsonPurchaseInfo;
            Signature = signature;
            using (JsonDocument document = JsonDocument.Parse(jsonPurchaseInfo))
            {
                JsonElement root = document.RootElement;
                Sku = SkuDetails.Read(root, "productId");
                PurchaseToken = SkuDetails.Read(root, "purchaseToken");
                JsonElement state;
                bool pending = root.TryGetProperty("purchaseState", out state) && state.ValueKind == JsonValueKind.Number && state.GetInt32() == 4;
                PurchaseState = pending ? PurchaseState.Pending : PurchaseState.Purchased;
            }
        }

        public string OriginalJson { get; }

        public string Signature { get; }

        public string Sku { get; }

        public string PurchaseToken { get; }

        public PurchaseState PurchaseState { get; }

        public partial class PurchasesResult : Java.Lang.Object
        {
            internal PurchasesResult(BillingResult billingResult, IList<Purchase> purchasesList)
            {
                BillingResult = billingResult;
                PurchasesList = purchasesList;
            }

            public BillingResult BillingResult { get; }

            public IList<Purchase> PurchasesList { get; }
        }
    }

    public partial class PurchaseHistoryRecord : Java.Lang.Object
    {
        public PurchaseHistoryRecord(string jsonPurchaseInfo, string signature)
        {
            OriginalJson = jsonPurchaseInfo;
            Signature = signature;
        }

        public string OriginalJson { get; }

        public string Signature { get; }
    }

    public partial class SkuDetailsParams : Java.Lang.Object
    {
        SkuDetailsParams(IList<string> skus, string skuType)
        {
            Skus = skus;
            SkuType = skuType;
        }

        internal IList<string> Skus { get; }

        internal string SkuType { get; }

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public partial class Builder : Java.Lang.Object
        {
            IList<string> skus = new List<string>();
            string skuType;

            internal Builder()
            {
            }

            public Builder SetSkusList(IList<string> skusList)
            {
                skus = new List<string>(skusList);
                return this;
            }

            public Builder SetType(string type)
            {
                skuType = type;
                return this;
            }

            public SkuDetailsParams Build()
            {
                // No check is made here; Play Billing's Build throws an IllegalArgumentException
                // when the type or the product list was not set.
                return new SkuDetailsParams(skus, skuType);
            }
        }
    }

    public partial class BillingFlowParams : Java.Lang.Object
    {
        BillingFlowParams(SkuDetails skuDetails)
        {
            SkuDetails = skuDetails;
        }

        internal SkuDetails SkuDetails { get; }

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public partial class Builder : Java.Lang.Object
        {
            SkuDetails skuDetails;

            internal Builder()
            {
            }

            public Builder SetSkuDetails(SkuDetails skuDetails)
            {
                this.skuDetails = skuDetails;
                return this;
            }

            public BillingFlowParams Build()
            {
                // Null product details pass through unchecked here, so LaunchBillingFlow fails on
                // them later; Play Billing's Build throws an IllegalArgumentException when no
                // details were set.
                return new BillingFlowParams(skuDetails);
            }
        }
    }

    public partial class AcknowledgePurchaseParams : Java.Lang.Object
    {
        AcknowledgePurchaseParams(string purchaseToken)
        {
            PurchaseToken = purchaseToken;
        }

        internal string PurchaseToken { get; }

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public partial class Builder : Java.Lang.Object
        {
            string purchaseToken;

            internal Builder()
            {
            }

            public Builder SetPurchaseToken(string purchaseToken)
            {
                this.purchaseToken = purchaseToken;
                return this;
            }

            public AcknowledgePurchaseParams Build()
            {
                // A missing token is not checked in this stub, whereas Play Billing's Build throws
                // an IllegalArgumentException when no purchase token was set.
                return new AcknowledgePurchaseParams(purchaseToken);
            }
        }
    }

    public partial class ConsumeParams : Java.Lang.Object
    {
        ConsumeParams(string purchaseToken)
        {
            PurchaseToken = purchaseToken;
        }

        internal string PurchaseToken { get; }

        public static Builder NewBuilder()
        {
            return new Builder();
        }

        public partial class Builder : Java.Lang.Object
        {
            string purchaseToken;

            internal Builder()
            {
            }

            public Builder SetPurchaseToken(string purchaseToken)
            {
                this.purchaseToken = purchaseToken;
                return this;
            }

            public ConsumeParams Build()
            {
                // As with acknowledging, a missing token is not checked here, whereas Play
                // Billing's Build throws an IllegalArgumentException when no purchase token was
                // set.
                return new ConsumeParams(purchaseToken);
            }
        }
    }

    public partial interface IPurchasesUpdatedListener : IJavaObject
    {
        void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases);
    }

    public partial interface IBillingClientStateListener : IJavaObject
    {
        void OnBillingServiceDisconnected();

        void OnBillingSetupFinished(BillingResult result);
    }

    public partial interface IPurchaseHistoryResponseListener : IJavaObject
    {
        void OnPurchaseHistoryResponse(BillingResult result, IList<PurchaseHistoryRecord> records);
    }

    public partial interface ISkuDetailsResponseListener : IJavaObject
    {
        void OnSkuDetailsResponse(BillingResult result, IList<SkuDetails> skuDetails);
    }

    public partial interface IAcknowledgePurchaseResponseListener : IJavaObject
    {
        void OnAcknowledgePurchaseResponse(BillingResult result);
    }

    public partial interface IConsumeResponseListener : IJavaObject
    {
        void OnConsumeResponse(BillingResult result, string purchaseToken);
    }

    public partial class BillingClient : Java.Lang.Object
    {
        static IPlayStore store = new UnpaidPlayStore();

        readonly IPurchasesUpdatedListener purchasesUpdatedListener;
        bool ready;

        BillingClient(IPurchasesUpdatedListener purchasesUpdatedListener)
        {
            this.purchasesUpdatedListener = purchasesUpdatedListener;
        }

        /// <summary>
        /// The store every client talks to; UnpaidPlayStore unless code sets another.
        /// </summary>
        public static IPlayStore Store
        {
            get { return store; }
            set { store = value; }
        }

        /// <summary>
        /// The context is neither kept nor checked in this stub; the Play Billing client uses it to
        /// bind to the Play Store service.
        /// </summary>
        public static Builder NewBuilder(Context context)
        {
            return new Builder();
        }

        public bool IsReady
        {
            get { return ready; }
        }

        public void StartConnection(IBillingClientStateListener listener)
        {
            // Reports Ok at once without reaching any service, and OnBillingServiceDisconnected is
            // never called. Play Billing binds to the Play Store service and reports setup later,
            // with a failure code when billing is unavailable.
            ready = true;
            listener.OnBillingSetupFinished(new BillingResult(BillingResponseCode.Ok));
        }

        public void EndConnection()
        {
            ready = false;
        }

        public void QuerySkuDetails(SkuDetailsParams skuDetailsParams, ISkuDetailsResponseListener listener)
        {
            if (!ready)
            {
                listener.OnSkuDetailsResponse(new BillingResult(BillingResponseCode.ServiceDisconnected), null);
                return;
            }
            listener.OnSkuDetailsResponse(new BillingResult(BillingResponseCode.Ok), store.QuerySkuDetails(skuDetailsParams.SkuType, skuDetailsParams.Skus));
        }

        public Purchase.PurchasesResult QueryPurchases(string skuType)
        {
            if (!ready)
                return new Purchase.PurchasesResult(new BillingResult(BillingResponseCode.ServiceDisconnected), null);
            return new Purchase.PurchasesResult(new BillingResult(BillingResponseCode.Ok), store.QueryPurchases(skuType));
        }

        /// <summary>
        /// The records of the purchases the user owns.
        /// </summary>
        public void QueryPurchaseHistory(string skuType, IPurchaseHistoryResponseListener listener)
        {
            if (!ready)
            {
                listener.OnPurchaseHistoryResponse(new BillingResult(BillingResponseCode.ServiceDisconnected), null);
                return;
            }
            // Built only from purchases the store still reports as owned, unlike Play Billing,
            // which returns the most recent purchase of each product even when it was consumed,
            // cancelled or expired.
            List<PurchaseHistoryRecord> records = new List<PurchaseHistoryRecord>();
            foreach (Purchase purchase in store.QueryPurchases(skuType))
                records.Add(new PurchaseHistoryRecord(purchase.OriginalJson, purchase.Signature));
            listener.OnPurchaseHistoryResponse(new BillingResult(BillingResponseCode.Ok), records);
        }

        /// <summary>
        /// Runs the store's purchase flow; its end goes to the purchases-updated listener.
        /// </summary>
        public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams billingFlowParams)
        {
            // The activity is ignored and no screen is shown. The store's Buy decides how the flow
            // ends, and the purchases-updated listener hears the result before this method returns
            // Ok. On Play, the purchase screen opens over the activity, and the listener is called
            // only after the user finishes.
            if (!ready)
                return new BillingResult(BillingResponseCode.ServiceDisconnected);
            AppData.Print("Billing", "purchase flow for " + billingFlowParams.SkuDetails.Sku);
            IList<Purchase> purchases;
            BillingResponseCode code = store.Buy(billingFlowParams.SkuDetails, out purchases);
            AppData.Print("Billing", "purchase flow ended: " + code);
            if (purchasesUpdatedListener != null)
                purchasesUpdatedListener.OnPurchasesUpdated(new BillingResult(code), purchases);
            return new BillingResult(BillingResponseCode.Ok);
        }

        public void AcknowledgePurchase(AcknowledgePurchaseParams acknowledgePurchaseParams, IAcknowledgePurchaseResponseListener listener)
        {
            BillingResponseCode code = ready ? store.Acknowledge(acknowledgePurchaseParams.PurchaseToken) : BillingResponseCode.ServiceDisconnected;
            listener.OnAcknowledgePurchaseResponse(new BillingResult(code));
        }

        public void Consume(ConsumeParams consumeParams, IConsumeResponseListener listener)
        {
            BillingResponseCode code = ready ? store.Consume(consumeParams.PurchaseToken) : BillingResponseCode.ServiceDisconnected;
            listener.OnConsumeResponse(new BillingResult(code), consumeParams.PurchaseToken);
        }

        public static partial class SkuType
        {
            public const string Inapp = "inapp";
        }

        public partial class Builder : Java.Lang.Object
        {
            IPurchasesUpdatedListener listener;
            bool pendingPurchases;

            internal Builder()
            {
            }

            public Builder SetListener(IPurchasesUpdatedListener listener)
            {
                this.listener = listener;
                return this;
            }

            public Builder EnablePendingPurchases()
            {
                pendingPurchases = true;
                return this;
            }

            public BillingClient Build()
            {
                if (listener == null)
                    throw new ArgumentException("Please provide a valid listener for purchases updates.");
                if (!pendingPurchases)
                    throw new ArgumentException("Support for pending purchases must be enabled.");
                return new BillingClient(listener);
            }
        }
    }
}
